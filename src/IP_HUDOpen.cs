/*
 * Declares a single parameterless method, P_HUDOpen, for implementing types to provide.
 */
using UnityEngine;

public interface IP_HUDOpen
{
	void P_HUDOpen ();
}
