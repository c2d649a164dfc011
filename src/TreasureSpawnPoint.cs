/*
 * Empty marker component whose instances are located as treasure positions.
 */
using UnityEngine;

public class TreasureSpawnPoint : MonoBehaviour 
{
}
