/*
 * Restarts an animated gold seed count each call, shifting the seed icon 20 units left for every
 * digit of the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldSeedDirection : MonoBehaviour
{
	public Animation _animation;

	public GameObject _goldSeedObj;
	public TextMesh _countText;

	public void View(int value){

		// E.g. 1234 has 4 digits, so the icon sits at x -80; 0 has no digits and leaves it at x 0.
		_goldSeedObj.transform.localPosition = new Vector3 (-20 * GetDigitCount (value), 0f, -1f);
		_countText.text = GameSetting.I.GetCommaNum (value);
		_animation.Stop ();
		_animation.Play ();
	}

	private int GetDigitCount (int value){
	
		int count = 0;
		int num = value;

		while (num != 0) {

			num /= 10;
			count++;
		}

		return count;
	}
}
