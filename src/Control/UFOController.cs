/*
 * Flies the player's craft at height GoodY toward whatever the mouse ray hits while the left
 * button is held down. Once the craft is within 0.2 units of that point, it clears Destroy on the
 * Building the hit object belongs to. Building then stops the fire and resets its animator, which
 * leads to the rebuild.
 */
using System.Collections.Generic;
using UnityEngine;

public class UFOController : MonoBehaviour
{
    public float speed = 1f;
    public float GoodY = 12.88f;
    private Vector3 targetPosition;
    public Transform target;
    private bool alien = true;
    public List<AudioClip> rebuildSound;
    public Building ScTarget;
    private AudioSource audioData;

    void Start()
    {
        targetPosition = transform.position;
        audioData = GetComponent<AudioSource>();
    }

  
    void Update()
    {

        if (Input.GetMouseButton(0))
        {
            SetTargetPosition();
        }
        
        Move();
    }


    private void SetTargetPosition()
    {
        // Realizar un raycast desde la posición del ratón hacia la escena para detectar el objetivo
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 1000f))
        {
            target = hit.transform;
            // This is null when no Building sits above the hit object, and then arriving at that
            // point does nothing.
            ScTarget = target.GetComponentInParent<Building>();
            targetPosition = new Vector3(target.position.x, GoodY, target.position.z);
        }
    }

    private void Move()
    {
        // MoveTowards never overshoots, so the craft always comes to rest inside this threshold.
        if (Vector3.Distance(targetPosition, transform.position) > 0.2f)
        {
            
            // Mover la nave hacia la posición del objetivo
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
        }
        else
        {
            if(ScTarget != null)
            {
                if (ScTarget.Destroy)
                {
                    ScTarget.Destroy = false;
                }
            }
        }
    }




}
