using UnityEngine;
using UnityEngine.UI;
using System;

public class MovablePlant : MonoBehaviour
{
	public tk2dSpriteAnimator[] animator;
	public MOVABLE_PLANT_TYPE _movableType;
	public int[] _type;

	private float[] fps;

	public void SetInfo (int maxType)
	{
		if (fps == null) {
			fps = new float[animator.Length];
		}

		int tempType = -1;

		// Neighbouring pieces never share a type while another type has a weight, because each draw
		// rejects the type of the piece just drawn.
		for (int iii = 0; iii < _type.Length; iii++) {

			tempType = GetRandomType (maxType, tempType);
			_type [iii] = tempType;
		}

		for (int iii = 0; iii < animator.Length; iii++) {

			fps [iii] = animator [iii].GetClipByName (((PLANT_TYPE)_type [iii]).ToString ().ToLower () + "_" + ANI_TYPE.IDLE.ToString ().ToLower ()).fps;
		}

		SetAnimator ();
	}

	public void Reverse ()
	{
		
		if (_type.Length <= 1) {
			return;
		}

		int temp = _type [0];
		_type [0] = _type [1];
		_type [1] = temp;

		float tempFps = fps [0];
		fps [0] = fps [1];
		fps [1] = tempFps;

		SetAnimator ();
	}

	private void SetAnimator ()
	{
		for (int iii = 0; iii < _type.Length; iii++) {

			animator [iii].Play (((PLANT_TYPE)_type [iii]).ToString ().ToLower () + "_idle");
		}

		SetClipSpeed ();
	}

	public void SetClipSpeed ()
	{
		if (fps == null) {
			return;
		}
		for (int iii = 0; iii < animator.Length; iii++) {

			// Each animator uses its own piece's fps, scaled by game speed.
			animator [iii].ClipFps = fps [iii] * TimeManager.I.GetSpeed ();
		}
	}

	private int GetRandomType (int maxType, int curType)
	{
		int rand = GetRandomNum (maxType, curType);

		// Keeps drawing until the result differs from curType; when no other type has a weight,
		// curType repeats.
		int otherProb = 0;
		for (int iii = 0; iii < maxType + 1; iii++) {
			if (iii != curType) {
				otherProb += GameInfo.I.plantInfo.plantProb [iii].GetValue ();
			}
		}
		while (true) {
			if (rand != curType || otherProb == 0) {
				return rand;
			}
			rand = GetRandomNum (maxType, curType);
		}
	}

	private int GetRandomNum(int maxType, int curType){

		int totalProb = 0;
		int tempProb = 0;

		for (int iii = 0; iii < maxType + 1; iii++) {
			totalProb += GameInfo.I.plantInfo.plantProb [iii].GetValue ();
		}

		// Draws from 0 to totalProb - 1, so each type comes up by its weight, e.g. weights 3 and 2
		// give types 0 and 1 chances of 3 and 2, and a weight of 0 never comes up.
		int prob = UnityEngine.Random.Range (0, totalProb);

		for (int iii = 0; iii < maxType + 1; iii++) {
			tempProb += GameInfo.I.plantInfo.plantProb [iii].GetValue ();

			if (prob < tempProb) {
				return iii;
			}
		}

		return 0;
	}
}
