/*
 * Sets the background sky sprite for the current level once at Start, choosing from five sprites
 * assigned in the inspector.
 */
using UnityEngine;

public class AW_SkyScript : MonoBehaviour {

	public Sprite sky_01;
	public Sprite sky_02;
	public Sprite sky_03;
	public Sprite sky_04;
	public Sprite sky_05;

	SpriteRenderer spriteRenderer;
	
	void Start () {
		setSky ();
	}

	/// <summary>
	/// The object's renderer must be a SpriteRenderer, since otherwise the as-cast yields null and
	/// the first assignment throws. sky_02 is used for levels 2, 6 and 7; sky_03 for 3, 5, 8 and
	/// 11; sky_04 for 9 and 10; sky_05 for 12-14; sky_01 for 0, 1, 4, 15-29 and any other level.
	/// </summary>
	void setSky(){

		spriteRenderer = renderer as SpriteRenderer;

		switch (CentralVariables.currentLevel) {
		case 0:
			spriteRenderer.sprite = sky_01;
			break;
		case 1:
			spriteRenderer.sprite = sky_01;
			break;
		case 2:
			spriteRenderer.sprite = sky_02;
			break;
		case 3:
			spriteRenderer.sprite = sky_03;
			break;
		case 4:
			spriteRenderer.sprite = sky_01;
			break;
		case 5:
			spriteRenderer.sprite = sky_03;
			break;
		case 6:
			spriteRenderer.sprite = sky_02;
			break;
		case 7:
			spriteRenderer.sprite = sky_02;
			break;
		case 8:
			spriteRenderer.sprite = sky_03;
			break;
		case 9:
			spriteRenderer.sprite = sky_04;
			break;
		case 10:
			spriteRenderer.sprite = sky_04;
			break;
		case 11:
			spriteRenderer.sprite = sky_03;
			break;
		case 12:
			spriteRenderer.sprite = sky_05;
			break;
		case 13:
			spriteRenderer.sprite = sky_05;
			break;
		case 14:
			spriteRenderer.sprite = sky_05;
			break;
		case 15:
			spriteRenderer.sprite = sky_01;
			break;
		case 16:
			spriteRenderer.sprite = sky_01;
			break;
		case 17:
			spriteRenderer.sprite = sky_01;
			break;
		case 18:
			spriteRenderer.sprite = sky_01;
			break;
		case 19:
			spriteRenderer.sprite = sky_01;
			break;
		case 20:
			spriteRenderer.sprite = sky_01;
			break;
		case 21:
			spriteRenderer.sprite = sky_01;
			break;
		case 22:
			spriteRenderer.sprite = sky_01;
			break;
		case 23:
			spriteRenderer.sprite = sky_01;
			break;
		case 24:
			spriteRenderer.sprite = sky_01;
			break;
		case 25:
			spriteRenderer.sprite = sky_01;
			break;
		case 26:
			spriteRenderer.sprite = sky_01;
			break;
		case 27:
			spriteRenderer.sprite = sky_01;
			break;
		case 28:
			spriteRenderer.sprite = sky_01;
			break;
		case 29:
			spriteRenderer.sprite = sky_01;
			break;
		default:
			spriteRenderer.sprite = sky_01;
			break;
		}
	}
}
