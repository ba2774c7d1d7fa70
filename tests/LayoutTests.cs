/*
 * Checks that road layouts survive being turned from scene objects into bytes and back, that a
 * road template with few pieces loads all of them and ends up reset, and that the data model
 * writer's bytes read back with or without gzip. The first test builds a Straight with one piece
 * per list and wraps it in a ScenceCfg. It converts that through the ConfigManager singleton,
 * saves it to a file under Folder and reads the file back. The static Piece helper makes every
 * piece the same way, so each field can be compared after the round trip.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LayoutTests : EngineTest
{
    /// <summary>
    /// Makes a child of road at the given local position, with a fixed scale and the given tag;
    /// with collider it adds a BoxCollider whose isTrigger is trigger, and without collider the
    /// trigger flag is ignored.
    /// </summary>
    static GameObject Piece(GameObject road, string tag, Vector3 localPosition, bool collider, bool trigger)
    {
        GameObject go = new GameObject();
        go.transform.parent = road.transform;
        go.transform.localPosition = localPosition;
        // The read-back floor piece is compared against this exact scale, so changing it means
        // changing that assertion too.
        go.transform.localScale = new Vector3(6, 1, 95);
        go.tag = tag;
        if (collider)
        {
            go.AddComponent<BoxCollider>().isTrigger = trigger;
        }
        return go;
    }

    [Fact]
    public void LayoutSavedByConfigManagerReadsBackWithItsStraights()
    {
        GameObject road = new GameObject("Road");
        Straight straight = road.AddComponent<Straight>();
        straight.StraightLength = 95;
        straight.Usage = StraightUsage.Z;
        // Each list gets a differently built piece: a solid untagged floor, a tagged trigger
        // barrier, a revive point with no collider at all and a coin whose collider is a trigger.
        straight.ShiQiao_Normals = new List<GameObject> { Piece(road, "Untagged", Vector3.zero, true, false) };
        straight.FloorBarriers = new List<GameObject> { Piece(road, "SMALLBARRIER", new Vector3(1, 0, 20), true, true) };
        straight.PlayerRevivePosition = new List<GameObject> { Piece(road, "Untagged", new Vector3(0, 1, -40), false, false) };
        // This empty list is expected back as null, so after the round trip an empty list and a
        // missing one look the same.
        straight.ShiQiao_DuanCen = new List<GameObject>();
        straight.Coins = new List<Coin> { Piece(road, "Untagged", new Vector3(0, 1, 10), true, true).AddComponent<Coin>() };

        GameObject root = new GameObject("Layouts");
        ScenceCfg cfg = root.AddComponent<ScenceCfg>();
        cfg.EnableShiQiao = true;
        // The null second slot checks that array length and null entries are kept: two roads go
        // in, and two come back with the second still null.
        cfg.ShiQiaoRoads = new GameObject[] { road, null };
        // An empty array comes back empty, unlike the empty list above; MuQiaoRoads is never set
        // and is expected back as null.
        cfg.Transition_ShiQiaoToMuQiao = new GameObject[0];

        ConfigManager manager = ConfigManager.GetInstance();
        // The scene objects are converted first and only then saved; the test keeps that order.
        manager.TransferGOConfigToLogicalConfig(root);
        manager.SaveFilePath = Path.Combine(Folder, "config.bytes");
        manager.Save();
        GameObject[] layouts;
        using (FileStream stream = File.OpenRead(manager.SaveFilePath))
        {
            // Read is expected to return one root object for the single saved layout.
            layouts = manager.Read(stream);
        }

        ScenceCfg back = Assert.Single(layouts).GetComponent<ScenceCfg>();
        Assert.True(back.EnableShiQiao);
        Assert.False(back.EnableMuQiao);
        Assert.Empty(back.Transition_ShiQiaoToMuQiao);
        Assert.Null(back.MuQiaoRoads);
        Assert.Equal(2, back.ShiQiaoRoads.Length);
        Assert.Null(back.ShiQiaoRoads[1]);
        // The road comes back inactive even though the source road was never deactivated.
        Assert.False(back.ShiQiaoRoads[0].activeSelf);

        Straight s = back.ShiQiaoRoads[0].GetComponent<Straight>();
        Assert.Equal(95, s.StraightLength);
        Assert.Equal(StraightUsage.Z, s.Usage);
        Assert.Null(s.ShiQiao_DuanCen);
        Assert.Null(s.Item_CiTiePosition);
        GameObject floor = Assert.Single(s.ShiQiao_Normals);
        Assert.False(floor.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(new Vector3(6, 1, 95), floor.transform.localScale);
        GameObject barrier = Assert.Single(s.FloorBarriers);
        Assert.Equal("SMALLBARRIER", barrier.tag);
        Assert.True(barrier.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(new Vector3(1, 0, 20), barrier.transform.localPosition);
        // The revive point was made without a collider, and reading must not add one.
        Assert.Null(Assert.Single(s.PlayerRevivePosition).GetComponent<BoxCollider>());
        Assert.True(Assert.Single(s.Coins).GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void ALongRoadOfFewPiecesLoadsThemAllAndIsReset()
    {
        Host.Program.Start(true);
        GameObject template = new GameObject("Road");
        template.SetActive(false);
        Straight prefab = template.AddComponent<Straight>();
        prefab.StraightLength = 95;
        // Both pieces go into FloorBarriers, one untagged and solid and one tagged trigger, so the
        // count checks that every listed piece is loaded whatever its tag.
        prefab.FloorBarriers = new List<GameObject> { Piece(template, "Untagged", Vector3.zero, true, false), Piece(template, "SMALLBARRIER", new Vector3(1, 0, 20), true, true) };

        Straight road = RoadUnitConfig.Instance.GetRoad(template, false).GetComponent<Straight>();
        // Loading gets half a second of game time before the children are counted.
        Do("wait 0.5");
        Assert.Equal(2, road.ChildrensComponent.Count);
        Assert.False(road.Actived);
    }

    [Fact]
    public void DataModelBytesReadBackWithAndWithoutGzip()
    {
        Opt_Vector3 v = new Opt_Vector3() { X = 1.5f, Y = -2f, Z = 95f };

        byte[] gzip = DataModel.Writer.WriteToBytes(v, true);
        // Every gzip stream begins with the bytes 0x1f 0x8b, so this checks that passing true
        // really compresses.
        Assert.Equal(new byte[] { 0x1f, 0x8b }, new[] { gzip[0], gzip[1] });
        // ReadFromBytes is given a fresh instance and returns the filled value, which is cast
        // back; the values mix a fraction, a negative and a whole number.
        Opt_Vector3 back = (Opt_Vector3)DataModel.Reader.ReadFromBytes(new Opt_Vector3(), gzip);
        Assert.Equal(new[] { 1.5f, -2f, 95f }, new[] { back.X, back.Y, back.Z });

        // The reader is given no gzip flag, so it has to tell the compressed and the plain forms
        // apart by itself.
        back = (Opt_Vector3)DataModel.Reader.ReadFromBytes(new Opt_Vector3(), DataModel.Writer.WriteToBytes(v, false));
        Assert.Equal(new[] { 1.5f, -2f, 95f }, new[] { back.X, back.Y, back.Z });
    }
}
