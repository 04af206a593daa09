/*
 * Declares an empty MonoBehaviour; it defines no fields or methods.
 */
using UnityEngine;

public class WaveScript : MonoBehaviour {

}
