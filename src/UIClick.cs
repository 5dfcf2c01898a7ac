/*
 * Declares UIClick as a subclass that adds nothing to UIClickEvent.
 */
using UnityEngine;

public class UIClick : UIClickEvent
{
}
