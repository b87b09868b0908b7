/*
 * Moves an object back and forth along a chain of path Transforms, steering toward each joint in
 * turn and reversing at either end, with the lower turning point set by whereToStartLoop.
 */
using UnityEngine;

public class MetabolizeParticle : MonoBehaviour {
	
	public float padding  = 0.5f;
	public float smoothing = 0.8f;
	
	public float curveSmoothing = 0.8f;
	
	public float moveSpeed = 1f;
	
	//where in the array we are
	public int currentJoint = 0;
	public int whereToStartLoop = 0;
	
	public Transform[] path;
	
	private bool movingForward = false;
	
	// Update is called once per frame
	void Update () {
		// Each target sits 2.5 units toward -z from its joint.
		Vector3 jointPosition = path[currentJoint].position+new Vector3(0, 0, -2.5f);
		//move towards the next route until we reach a certain padding
		if(Vector3.Distance(transform.position, jointPosition) < padding){
			
			// Within padding the index steps instead of the object moving. With 4 joints and
			// whereToStartLoop 1 the order is 0, 1, 2, 3, 2, 1, 2, 3, ..., since the first turn
			// happens at joint 0.
			if(movingForward == true){
				if(currentJoint < path.Length-1){
					currentJoint += 1;
				}
				else{
					movingForward = false;
					currentJoint -= 1;
					//moves back towards beggining
				}
			}
			else{
				if(currentJoint > whereToStartLoop){
					currentJoint -= 1;
				}
				else{
					movingForward = true;
					currentJoint += 1;
				}
			}
		}
		else{
			Vector3 targetDirection = jointPosition - transform.position;
			Quaternion newRotation = Quaternion.LookRotation(targetDirection);
			// The object turns part way toward the target each frame by curveSmoothing, then
			// advances along its own forward axis at moveSpeed units per second, so it curves in
			// rather than jumping.
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, curveSmoothing);
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			
			transform.position += forward * (Time.deltaTime * moveSpeed);
		}
	}
	
	void OnEnable(){
		ResetToStart();	
	}
	/// <summary>
	/// Places the object on path[0] itself, without the z offset, and restarts from joint 0;
	/// movingForward keeps its last value.
	/// </summary>
	void ResetToStart(){
		currentJoint = 0;
		transform.position = path[0].position;
	}
	
	public void enableParticles(){
		particleEmitter.enabled = true;
	}
}
