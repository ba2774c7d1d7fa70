/*
 * Inspector-set list of NextRoadInfo entries plus a RandomRoad flag; no logic here.
 */
using UnityEngine;

public class NextRoadInfos : MonoBehaviour
{
	
	public bool RandomRoad;
	
	public NextRoadInfo[] RoadRandomRoads;
}
