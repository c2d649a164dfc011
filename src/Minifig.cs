/*
 * Tags a GameObject with the MinifigType value held in its public id field.
 */
using UnityEngine;

public class Minifig : MonoBehaviour {

	public MinifigType id;

}
