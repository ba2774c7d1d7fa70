/*
 * Static helpers: a cache of textures loaded from Resources by path, and digit utilities that work
 * on the decimal string of an int.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommonFuns
{
	private static Hashtable CacheTextures;
	

    #region image file processing
	
	/// <summary>
	/// 函数功能：加载图片文件
	/// </summary>
	/// <param name="file">图片文件的路径</param>
	/// <returns>返回已经加载完成的图片对象资源</returns>
	public static Texture2D LoadTexture2D(string file)
	{
		//检查是否已经初始化缓存空间
		if (null == CacheTextures)
		{
			CacheTextures = new Hashtable();
		}
		
		//检查指定的图片纹理是否已经加载进内存
		if (null != CacheTextures[file])
		{
			return CacheTextures[file] as Texture2D;
		}

		//加载图片
		Texture2D newTexture2D = Resources.Load(file) as Texture2D;

		//缓存加载进来的新图片资源，以备及时查询使用，提高加载速度
		CacheTextures[file] = newTexture2D;
		return newTexture2D;
	}

    #endregion

    #region math helper
    //求得指定数字的长度（3->1的长度为1,150的长度为3
    public static int GetNumberLength(int number)
    {
        // The minus sign counts as a character, so -15 gives 3.
        return number.ToString().Length;
    }

    //将一个数字中的每一位提取出来（如：130 -> [1,3,0]
    public static List<int> GetNumbers(int number)
    {
        string s = number.ToString();
        char[] c =s.ToCharArray();
        List<int> digits = new List<int>();
        foreach (var ch in c)
        {
            // For a negative number the "-" character reaches int.Parse and throws a
            // FormatException.
            digits.Add(int.Parse(ch.ToString()));
        }
        return digits;
    }
    #endregion

}
