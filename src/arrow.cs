using UnityEngine;
using P31RestKit;    

public class arrow : MonoBehaviour {
       
       private int x;
       public Transform[] Checkpoints ;

       public int t;

       private Checkpoints checkpoint;
       private GameObject checkpointObject;
       
	// Use this for initialization
	void Start () {

               t = 0;



               // Needs a scene object named exactly "checkpoint" that carries a Checkpoints
               // component.
               checkpointObject = GameObject.Find("checkpoint");
               checkpoint = checkpointObject.GetComponent <Checkpoints>();
	}
	
	// Update is called once per frame
	void Update () {

            
	        // Uses the arrow's own height, so it only turns around the vertical axis.
	        transform.LookAt(new Vector3(Checkpoints[t].position.x, transform.position.y, Checkpoints[t].position.z));

               Debug.Log(checkpoint.condition());


               if(checkpoint.condition())
               {
                      
                      // Move t to the next index, if there is one, before showing that checkpoint.
                      if(t < Checkpoints.Length - 1) t++;
                      checkpoint.breakcondition();
                      Checkpoints[t].gameObject.SetActive(true);

               }
               



	}

       private void increment()
       {
	               
                             t++;
               
               Debug.Log("enter");
               
       }
}
