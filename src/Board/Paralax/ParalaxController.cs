/*
 * Repositions moving board objects. LerpScriptTest eases its own x toward a target each physics
 * step. ParalaxController, a singleton, halts a Sine object, drops it at a car spawn point or at a
 * random cloud height, and half a second later calls its ResetPos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using _Scripts.Singleton;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Board.Paralax
{
    public class LerpScriptTest : MonoBehaviour
    {
        [SerializeField] private Transform target;
        private bool canMove = true;
        
        public void FixedUpdate()
        {
            // Movement stops once the object is within 0.5 units of the target on x; y and z are
            // never changed.
            canMove = Math.Abs(target.position.x - transform.position.x) > 0.5f;

            if (!canMove) return;
            
            Debug.Log("oi");
            Vector3 endPos  = new Vector3(target.position.x, transform.position.y, transform.position.z);
            // Each step closes 2·deltaTime of the remaining gap, e.g. 4% at 0.02 s, so the motion
            // slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, endPos, 2 * Time.deltaTime);
            
        }
    }
    
    public class ParalaxController : MonoSingleton<ParalaxController>
    {
        [SerializeField] private BoxCollider initialObj;
        [SerializeField] public Transform initialPosCars, finalPosCars;
        public IEnumerator Instantiates(Sine obj)
        {
            obj.stopMove = true;

            Vector3 initWorldPosObj   = initialObj.transform.position;  
            Bounds boundsObj          = initialObj.bounds;
            
            // makes a car
            if (obj.isCar)
            {
                obj.transform.position = obj.rightCar ? finalPosCars.transform.position : initialPosCars.transform.position;
            }
            else
            // makes a cloud
            {
                // Cloud y is drawn within half the collider's bound height on either side of its
                // transform's y. For example, y 10 with height 4 gives a value from 8 to 12.
                obj.transform.position =
                    new Vector3(initialObj.transform.position.x, 
                        Random.Range(initWorldPosObj.y - boundsObj.size.y / 2 ,
                            initWorldPosObj.y + boundsObj.size.y / 2), 
                        initialObj.transform.position.z);
            }
                           
           yield return new  WaitForSeconds(.5f);
            obj.ResetPos();

        }

    }
}
