/*
 * Defines a component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class MenuManagerController : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
