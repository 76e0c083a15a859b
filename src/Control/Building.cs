/*
 * Tracks whether one building is intact or destroyed, driven by the Destroy flag that the craft
 * scripts set. Update acts when Destroy and Integrity disagree. When Destroy is set on an intact
 * building, it switches to the ruined model, starts the fire and the animator's Destruido flag,
 * and clears Integrity. When Destroy is cleared, it stops the fire and resets the animator flag.
 * The canDestroy and canRebuild flags make the sounds and LevelManager counts happen once per
 * change.
 */
using UnityEngine;

public class Building : MonoBehaviour
{
    public Animator bld_animator;
    public bool Destroy;
    public bool Integrity = true;
    public ParticleSystem fire;
    public GameObject BldGood;
    public GameObject BldBad;
    public AudioClip destruction;
    public AudioClip reconstruction;
    private AudioSource audioData;
    private bool canDestroy = true;
    private bool canRebuild = false;
    public LevelManager lvlMng;
    
    // Start is called before the first frame update
    void Start()
    {
        fire.Stop();
        SetGood();
        audioData = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Destroy && Integrity)
        {
            if(canDestroy)
            {
                canDestroy = false;
                audioData.PlayOneShot(destruction);
                lvlMng.DestroyOne();
                canRebuild = true;
            }

            

            SetBad();
            fire.Play();
            bld_animator.SetBool("Destruido", true);
            Integrity = false;
        }
        else
        {
            // Integrity is not restored here; AnimationStatus sets it, so this branch runs again
            // every frame until then.
            if(!Destroy && !Integrity)
            {
                if(canRebuild)
                {
                    canRebuild = false;
                    audioData.PlayOneShot(reconstruction);
                    lvlMng.RebuildOne();
                    canDestroy = true;
                }

              

                fire.Stop();
                bld_animator.SetBool("Destruido", false);
            }
        }
    }

    public void SetGood()
    {
        BldGood.SetActive(true);
        BldBad.SetActive(false);
    }

    public void SetBad()
    {
        BldGood.SetActive(false);
        BldBad.SetActive(true);
    }


}
