/*
 * Prop type that adds nothing to the PropsBase behaviour it inherits.
 */
using UnityEngine;


public class BronzeStar : PropsBase
{

}
