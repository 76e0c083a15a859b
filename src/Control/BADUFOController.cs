/*
 * Flies an enemy craft at height BadY toward randomly chosen intact buildings and marks each one
 * for destruction when it arrives. GetTarget picks one random index that is used for both Targets
 * and scrTargets, so the two lists must line up. If the chosen building is not intact, GetCoolDown
 * tries again every 0.1 seconds. On arrival the craft waits one second through MoveCoolDown, plays
 * a random voice clip on every other arrival, and picks its next target. SetFaster adds Dificultad
 * to speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BADUFOController : MonoBehaviour
{
    public float speed = 1f;

    public float BadY = 12.88f;
    public bool canMove = true; 

    private Vector3 targetPosition; 
    public List<Transform> Targets;
    public List<Building> scrTargets;
    public Transform target;
    private int i;
    private bool hayTarget;
    private bool alien = true;
    public float Dificultad = 5;
    private int TotTargets;
    private AudioSource audioData;
    public List<AudioClip> alienVoice;

    void Start()
    {
        audioData = GetComponent<AudioSource>();
        // The count comes from Targets, but the index is also used on scrTargets, so scrTargets
        // needs at least as many entries.
        TotTargets = Targets.Count;
        targetPosition = transform.position;
        GetTarget();
    }

    
    void Update()
    {
        Move();
    }

    
    private void Move()
    {
        if(hayTarget)
        {
            if(Vector3.Distance(targetPosition, transform.position) < 0.2f && hayTarget)
            {
                if(alien)
                {
                    alien = false;
                    audioData.PlayOneShot(alienVoice[Random.Range(0,alienVoice.Count)]);

                }
                else
                {
                    alien = true;
                }
                
                target = null;
                canMove = false;
                StartCoroutine(MoveCoolDown()); 
                // This still uses the old index, so it has to run before GetTarget replaces i.
                scrTargets[i].Destroy = true;
                GetTarget();
            }
            else
            {
                if(canMove && hayTarget)
                {
                    transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
                }
            
            }
        }
        
        


    }

    private void GetTarget()
    {
        // With whole-number bounds the upper value is excluded, so i runs from 0 to TotTargets-1.
        i = Random.Range(0,TotTargets);
        if(scrTargets.Count > 0)
        {
            hayTarget = scrTargets[i].Integrity;
        }
        else
        {
            hayTarget = false;
        }

        if(hayTarget && scrTargets[i].Integrity)
        {
        
            target = Targets[i];
            targetPosition = new Vector3(target.position.x, BadY, target.position.z);

        }
        else
        {
            StartCoroutine(GetCoolDown());
        }
        

    
    }

    IEnumerator MoveCoolDown()
    {
        yield return new WaitForSeconds(1f);
        canMove = true;

    }

    IEnumerator GetCoolDown()
    {
        
        
        yield return new WaitForSeconds(0.1f);
        GetTarget();

    }

    public void SetFaster()
    {
        speed = speed + Dificultad;
    }
}
