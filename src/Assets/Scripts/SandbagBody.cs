/*
 * An AnimatedObject subclass with no members of its own, so it behaves exactly like its base.
 */
using UnityEngine;

public class SandbagBody : AnimatedObject 
{

}
