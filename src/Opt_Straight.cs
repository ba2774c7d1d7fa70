/*
 * Serializable description of one straight track segment. It holds a length, a usage value, and
 * many lists of Opt_GameObject placements: revive points, coins, items, bridge pieces, platform
 * pieces, decorations and floor barriers. Serialize and Deserialize walk the fields in the same
 * order, because the format stores no field names. A field added to only one side shifts every
 * later value.
 */
using UnityEngine;
using System.Xml.Serialization;
using DataModel;
using ICSharpCode.SharpZipLib.GZip;

public class Opt_Straight:ISerializable
{
	/// <summary>
	/// The 95 is only the starting value; Deserialize always replaces it with the stored int.
	/// </summary>
	public int StraightLength = 95;
	
	
	
	
	public int Usage;
	public Opt_GameObject[] PlayerRevivePosition;
	public Opt_GameObject[] Coins;
	public Opt_GameObject Item_BaoXiangPosition;
	public Opt_GameObject Item_CiTiePosition;
	
	
	public Opt_GameObject[] ShiQiao_Normals;
	public Opt_GameObject[] ShiQiao_DuanCen;
	public Opt_GameObject[] ShiQiao_ShiZhuTiao;
	public Opt_GameObject[] ShiQiao_ShiZhuHua;
	public Opt_GameObject[] ShiQiao_ShuZhuang;
	public Opt_GameObject[] ShiQiao_PinJieDuanCenStart;
	public Opt_GameObject[] ShiQiao_PinJieDuanCenMiddle;
	public Opt_GameObject[] ShiQiao_PinJieDuanCenEnd;
	
	public Opt_GameObject[] MuQiao_Normals;
	public Opt_GameObject[] MuQiao_DuanCen;
	public Opt_GameObject[] MuQiao_ShuiChe;
	public Opt_GameObject[] MuQiao_BanChe;
	
	public Opt_GameObject[] ShiTai_Normal;
	public Opt_GameObject[] ShiTai_DuanCen;
	public Opt_GameObject[] ShiTai_ZhuZi;
	
	
	
	public Opt_GameObject[] ZhuangShi_HeHua;
	public Opt_GameObject[] ZhuangShi_DengTa;
	public Opt_GameObject[] ZhuangShi_ShuiSong;
	public Opt_GameObject[] ZhuangShi_ZhuZi;
	public Opt_GameObject[] ZhuangShi_ShuZhuang;
	public Opt_GameObject[] ZhuangShi_DengLong;
	
	public Opt_GameObject[] FloorBarriers;
	
	
	
	#region ISerializable members
	public ISerializable New()
	{
		return new Opt_Straight();
	}
	
	public void Serialize(Writer w)
	{
		// The two ints take 4 bytes each.
		w.Write(StraightLength);
		w.Write(Usage);
		
		// Arrays get a 4-byte count, and the two single items get a one-byte marker, as Writer
		// defines. There are 24 arrays and 2 single items here, so a segment with all of them null
		// takes 2×4 + 24×4 + 2×1 = 106 bytes.
		w.Write(PlayerRevivePosition);
		w.Write(Coins);
		// The two single items sit between Coins and the ShiQiao arrays, and Deserialize reads
		// them in the same place.
		w.Write(Item_BaoXiangPosition);
		w.Write(Item_CiTiePosition);
		
		
	   	w.Write(ShiQiao_Normals);
		w.Write(ShiQiao_DuanCen);
		w.Write(ShiQiao_ShiZhuTiao);
		w.Write(ShiQiao_ShiZhuHua);
		w.Write(ShiQiao_ShuZhuang);
		w.Write(ShiQiao_PinJieDuanCenStart);
		w.Write(ShiQiao_PinJieDuanCenMiddle);
		w.Write(ShiQiao_PinJieDuanCenEnd);
		
		w.Write(MuQiao_Normals);
		w.Write(MuQiao_DuanCen);
		w.Write(MuQiao_ShuiChe);
		w.Write(MuQiao_BanChe);
		
		w.Write(ShiTai_Normal);
		w.Write(ShiTai_DuanCen);
		w.Write(ShiTai_ZhuZi);
	 	
		w.Write(ZhuangShi_HeHua);
		w.Write(ZhuangShi_DengTa);
		w.Write(ZhuangShi_ShuiSong);
		w.Write(ZhuangShi_ZhuZi);
		w.Write(ZhuangShi_ShuZhuang);
		w.Write(ZhuangShi_DengLong);

		w.Write(FloorBarriers);
	}
	
	public void Deserialize(Reader r)
	{
		// Reading starts with these ints, because Serialize writes them first.
		StraightLength = r.ReadInt();
		Usage = r.ReadInt();
		

		PlayerRevivePosition = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		Coins = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		// Read fills the fresh instance in place, or returns null when the stored marker is -1.
		Item_BaoXiangPosition = (Opt_GameObject)r.Read(new Opt_GameObject());
		Item_CiTiePosition = (Opt_GameObject)r.Read(new Opt_GameObject());
		
		
		ShiQiao_Normals = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_DuanCen = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_ShiZhuTiao = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_ShiZhuHua = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_ShuZhuang = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_PinJieDuanCenStart = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_PinJieDuanCenMiddle = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiQiao_PinJieDuanCenEnd = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		
		MuQiao_Normals = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		MuQiao_DuanCen = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		MuQiao_ShuiChe = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		MuQiao_BanChe = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		
		ShiTai_Normal = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiTai_DuanCen = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ShiTai_ZhuZi = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		
		ZhuangShi_HeHua = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_DengTa = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_ShuiSong = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_ZhuZi = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_ShuZhuang = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		ZhuangShi_DengLong = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
		// FloorBarriers is last on both sides, so new fields appended after it keep the earlier
		// offsets unchanged.
		FloorBarriers = (Opt_GameObject[])r.ReadArray(new Opt_GameObject());
	}
	#endregion
}
