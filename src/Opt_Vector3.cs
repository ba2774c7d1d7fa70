/*
 * Serializable three-float vector, stored as three doubles.
 */
using UnityEngine;
using System.Xml.Serialization;
using DataModel;

public class Opt_Vector3 : ISerializable
{
	public float X;
	public float Y;
	public float Z;
	
	#region ISerializable members
	
	public ISerializable New()
	{
		return new Opt_Vector3();
	}
	
	public void Serialize(Writer w)
	{
		// Widening to double takes 8 bytes per axis, 24 in all. A float survives the round trip
		// through double exactly.
		w.Write((double)X);
		w.Write((double)Y);
		w.Write((double)Z);
	}
	
	public void Deserialize(Reader r)
	{
		X = (float)r.ReadDouble();
		Y = (float)r.ReadDouble();
		Z = (float)r.ReadDouble();
	}
	#endregion
}
