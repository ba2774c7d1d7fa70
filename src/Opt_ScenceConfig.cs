/*
 * Serializable layout settings for one scene. Three flags enable the bridge and platform types,
 * and several groups of Opt_Straight segments describe their transitions, roads and single T1
 * pieces. Serialize and Deserialize handle the fields in the same order, because the format stores
 * no field names. Adding, removing or reordering a field in one method without the other shifts
 * every later value.
 */
using UnityEngine;
using System.Xml.Serialization;
using DataModel;
using ICSharpCode.SharpZipLib.GZip;

public class Opt_ScenceConfig:ISerializable
{
	public bool EnableShiQiao;
	public bool EnableShiTai;
	public bool EnableMuQiao;
	
	public Opt_Straight[] Transition_ShiQiaoToMuQiao;
	public Opt_Straight[] Transition_ShiQiaoToShiTai;
	public Opt_Straight[] Transition_MuQiaoToShiQiao;
	public Opt_Straight[] Transition_ShiTaiToMuQiao;
	public Opt_Straight[] Transition_ShiTaiToShiQiao;
	
	public Opt_Straight[] ShiQiaoRoads;
	public Opt_Straight[] ShiTaiRoads;
	public Opt_Straight[] MuQiaoRoads;

	public Opt_Straight ShiQiao_T1;
	public Opt_Straight MuQiao_T1;
	public Opt_Straight ShiTai_T1;
	
	
	
	#region ISerializable members
	
	/// <summary>
	/// New() returns a blank instance that Reader.ReadArray uses for each element it creates.
	/// </summary>
	public ISerializable New()
	{
		return new Opt_ScenceConfig();
	}
	
	public void Serialize(Writer w)
	{
		// Each bool takes one byte.
		w.Write(EnableShiQiao);
		w.Write(EnableShiTai);
		w.Write(EnableMuQiao);
		
		// Each array is written as a 4-byte count (-1 for null), followed by its tagged elements.
		w.Write(Transition_ShiQiaoToMuQiao);
		w.Write(Transition_ShiQiaoToShiTai);
		w.Write(Transition_MuQiaoToShiQiao);
		w.Write(Transition_ShiTaiToMuQiao);
		w.Write(Transition_ShiTaiToShiQiao);
		
		w.Write(ShiQiaoRoads);
		w.Write(ShiTaiRoads);
		w.Write(MuQiaoRoads);

		// The single pieces are stored in the order ShiQiao, MuQiao, ShiTai, which differs from
		// the order of the flags, and Deserialize must keep this order. When everything is null, a
		// config takes 3 + 8×4 + 3×1 = 38 bytes.
		w.Write(ShiQiao_T1);
		w.Write(MuQiao_T1);
		w.Write(ShiTai_T1);
	}
	
	public void Deserialize(Reader r)
	{
		EnableShiQiao = r.ReadBool();
		EnableShiTai = r.ReadBool();
		EnableMuQiao = r.ReadBool();
		
		// A zero-length array reads back as an empty array, while a -1 count reads back as null.
		Transition_ShiQiaoToMuQiao = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		Transition_ShiQiaoToShiTai = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		Transition_MuQiaoToShiQiao = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		Transition_ShiTaiToMuQiao = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		Transition_ShiTaiToShiQiao = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		
		ShiQiaoRoads = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		ShiTaiRoads = (Opt_Straight[])r.ReadArray(new Opt_Straight());
		MuQiaoRoads = (Opt_Straight[])r.ReadArray(new Opt_Straight());

		// Each fresh Opt_Straight is filled in place. The cast result is null if its marker was
		// -1.
		ShiQiao_T1 = (Opt_Straight)r.Read(new Opt_Straight());
		MuQiao_T1 = (Opt_Straight)r.Read(new Opt_Straight());
		ShiTai_T1 = (Opt_Straight)r.Read(new Opt_Straight());
	}
	#endregion
}
