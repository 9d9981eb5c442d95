/*
 * Fills one row of a merge chart: each slot shows the given plant type's attack2 sprite, and the
 * combine sprite shows the next type, or a shrunken level-up mark after APPLETREE.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CombineBox : MonoBehaviour
{
	public tk2dSprite[] plantSprite;
	public tk2dSprite combineSprite;

	public void Init (PLANT_TYPE type)
	{
		// Rows stack downward 110 units apart, e.g. type 0 sits at y 275 and type 2 at y 55.
		transform.localPosition = new Vector3 (0f, 275 - (int)type * 110, -1f);

		for (int iii = 0; iii < plantSprite.Length; iii++) {
			plantSprite [iii].SetSprite (type.ToString ().ToLower () + "_attack2");
		}

		if (type == PLANT_TYPE.APPLETREE) {
			combineSprite.SetSprite ("level_up");
			combineSprite.scale = new Vector3 (0.4f, 0.4f, 1f);
			combineSprite.transform.localPosition = new Vector3 (175f, -6f, -1f);
		} else {
			combineSprite.SetSprite (((PLANT_TYPE)((int)type + 1)).ToString ().ToLower () + "_attack2");
		}
	}
}
