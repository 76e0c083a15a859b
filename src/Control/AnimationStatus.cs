/*
 * Swaps between this object and BldGood each time Frame1 and then Frame0 are called, and marks bd
 * intact when it switches back to BldGood.
 */
using UnityEngine;


public class AnimationStatus : MonoBehaviour
{
    public GameObject BldGood;
    private bool Good = false;
    public Building bd;
    
    void Start()
    {
        
    }

    public void Frame0()
    {
        if(Good)
        {
            BldGood.SetActive(true);
            this.gameObject.SetActive(false);
            Good = false;
            // Once Integrity is true again, the enemy craft can pick this building as a target.
            bd.Integrity = true;
        }
    }

    public void Frame1()
    {
        if(!Good)
        {
            BldGood.SetActive(false);
            this.gameObject.SetActive(true);
            Good = true;
        }
    }
}
