/*
 * Road variant that adds no behaviour of its own beyond RoadBase.
 */
using UnityEngine;

public class StaticRoad : RoadBase {

}
