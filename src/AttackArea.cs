/*
 * Switches a tagged BoxCollider under the animated object on only during a time window within each
 * loop of an animator state. OnStateEnter finds and caches the collider once, OnStateUpdate
 * toggles it every frame, and OnStateExit turns it off.
 */
using UnityEngine;

public class AttackArea : StateMachineBehaviour {

	// タグ名
	public string strTagName;
	// 攻撃判定がONになるフレーム
	public float fStartFrame;
	// 攻撃判定がOFFになるフレーム
	public float fEndFrame;
	// 攻撃判定のコライダー
	private BoxCollider insHitCollision;

	// ステートの開始コールバック.
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!insHitCollision) {
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(strTagName);
			foreach (GameObject gameObject in gameObjects) {
				// Only a collider under this animator's hierarchy is taken, so other objects
				// sharing the tag are skipped.
				if (gameObject.transform.IsChildOf(animator.transform)) {
					insHitCollision = gameObject.GetComponent<BoxCollider>();
					insHitCollision.enabled = false;
					break;
				}
			}
		}
	}

	// Updateに相当する、ステートが持続する間毎フレーム呼ばれるコールバック
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Seconds into the current loop, e.g. a length of 2 and a normalizedTime of 1.25 give 0.5.
		float fFrame = stateInfo.length * (stateInfo.normalizedTime % 1f);
		// Both bounds are exclusive, so a time equal to fStartFrame or fEndFrame leaves the
		// collider off.
		if (fFrame > fStartFrame && fFrame < fEndFrame) {
			insHitCollision.enabled = true;
		} else {
			insHitCollision.enabled = false;
		}
	}

	// ステート終了のコールバック.
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		insHitCollision.enabled = false;
	}
}
