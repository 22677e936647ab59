/*
 * Shifts the object along x from the position it had in Awake, by add_move_x per unit; with step
 * 30, setMoveX(2) adds 60.
 */
using UnityEngine;

/*  对远征界面的title进行移动   */
public class FamilyTopTitleMove : MonoBehaviour
{
	float restore_pos_x;
	public float add_move_x = 30;
	void Awake()
	{
		restore_pos_x = gameObject.transform.localPosition.x;
	}

	public void setMoveX(float _number){ 
		gameObject.transform.localPosition = new Vector3 ( restore_pos_x + add_move_x * _number,   gameObject.transform.localPosition.y, gameObject.transform.localPosition.z );
	}
}
