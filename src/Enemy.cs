/*
 * Carries only a public isUsed flag, false by default, on an enemy object.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

    public bool isUsed = false;

}
