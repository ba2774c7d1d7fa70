using UnityEngine;
using DataModel;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.GZip;


/// <summary>
/// MonoBehaviour with no members; only its using directives are present.
/// </summary>
public class ReaderMapData:MonoBehaviour
{

}
