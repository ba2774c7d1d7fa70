/*
 * Decides each frame whether this scene's node should survive, using a static index shared by all
 * instances. A node marked as the login scene records login as the global state and destroys
 * itself. A node marked as the game scene hides its listed objects while the global state is
 * login, and destroys itself once the state is game. Because GlobleScenceIndex starts as
 * GamingIndex, a game-scene node destroys itself on its first Update unless a login node has run
 * before it.
 */
using UnityEngine;

/// <summary>
/// 负责场景的管理节点
/// </summary>
public class ScenceChange : MonoBehaviour {

    /// <summary>
    /// 登录场景。
    /// </summary>
    public const int LogingIndex = 0;

    /// <summary>
    /// 游戏场景。
    /// </summary>
    public const int GamingIndex = 1;

    /// <summary>
    /// 当前场景索引
    /// </summary>
    public int CurrentScenceIndex;

    /// <summary>
    /// 全局场景索引。
    /// </summary>
    public static int GlobleScenceIndex = GamingIndex;

    /// <summary>
    /// 一个场景下所有的gameobject.
    /// </summary>
    public GameObject[] GameObjects;
	// Use this for initialization
	void Start () {
	
	}
    // Update is called once per frame
	void Update () {

        if (this.CurrentScenceIndex == LogingIndex)
        {
            GlobleScenceIndex = LogingIndex;
            Destroy(this.gameObject);
        }
        else if (this.CurrentScenceIndex == GamingIndex)
        {
            if (GlobleScenceIndex == LogingIndex)
            {
                HideGameObjects();
                
            }
            else if (GlobleScenceIndex == GamingIndex)
            {
                Destroy(this.gameObject);
                
            }
        }
	}

    /// <summary>
    /// 隐藏所有的gameobject
    /// </summary>
    void HideGameObjects()
    {
        foreach (GameObject go in GameObjects)
        {
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }

    void ShowGameObjects()
    {
        foreach (GameObject go in GameObjects)
        {
            go.SetActive(true);
        }
    }

    void DestroyGameObjects()
    {
        foreach (GameObject go in GameObjects)
        {
            Destroy(go);
        }
    }

    public void ChangeScenceType(int newindex)
    {
        
    }
}
