/*
 * Declares a single parameterless method, P_HUDClose, for implementing types to provide.
 */
using UnityEngine;

public interface IP_HUDClose
{
	void P_HUDClose();
}
