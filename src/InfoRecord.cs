/*
 * Plain holder for a position, Euler angles and a scale.
 */
using UnityEngine;

	public class InfoRecord 
	{
		public Vector3 Position;
		public Vector3 EulerAngers;
		public Vector3 Scale;
		
		public InfoRecord()
		{
		}
	}
