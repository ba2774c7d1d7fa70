/*
 * Serializable list of scene configs. It writes only the Configs array and reads it back the same
 * way.
 */
using UnityEngine;
using System.Xml.Serialization;
using DataModel;
using ICSharpCode.SharpZipLib.GZip;

public class Opt_ScenceConfigs : ISerializable
{
	public Opt_ScenceConfig[] Configs;
	#region ISerializable members
	
	public ISerializable New()
	{
		return new Opt_ScenceConfigs();
	}
	
	public void Serialize(Writer w)
	{
		w.Write(Configs);
	}
	
	public void Deserialize(Reader r)
	{
		// ReadArray builds an Opt_ScenceConfig[] from the prototype's type, which makes this cast
		// succeed. A null Configs reads back as null.
		Configs = (Opt_ScenceConfig[])r.ReadArray(new Opt_ScenceConfig());
	}
	#endregion
}
