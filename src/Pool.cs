/*
 * Keeps reusable objects in per-key stacks so they can be handed out again instead of being
 * recreated. Each string key maps to an ArrayList in a Hashtable. Every get method pops the last
 * entry, or makes a new object when the list is empty, and every free method pushes onto the list
 * for its key. GameObjects carry a PoolType component holding their key, which is how
 * FreeGameObject finds their list. When freed they are deactivated, moved to a far-off point and
 * parented under a shared "Pool" object, and Clean destroys the pooled GameObjects and drops every
 * list.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 游戏内对象池，前期是先预加载对象，取时只取，释放的时候会自动放入对象池，
/// 有需要可以调用GetInstance方法取实例，场景切换时间推荐调用Clean函数
/// </summary>
public class Pool 
{

    /// <summary>
    /// Static and created on the first free by GetParent; Clean neither resets nor destroys it.
    /// </summary>
    private static GameObject PoolParent;
    static private Pool instance;
    /// <summary>
    /// Maps each key string to an ArrayList used as a stack (last in, first out); a missing key
    /// reads back as null, which is why every method creates the list on demand.
    /// </summary>
    private Hashtable Container;
    /// <summary>
    /// Starts at the origin, but the constructor replaces it with (-1000, -1000, -1000), the point
    /// where preloaded and freed objects are parked.
    /// </summary>
    private Vector3 HideLocation = Vector3.zero;


    #region 构造函数  
    /// <summary>
    /// Private, so GetInstance is the only way to obtain a Pool.
    /// </summary>
    private Pool()
    {
        //初始化容器对象
        Container = new Hashtable ();
        HideLocation = new Vector3 ( -1000 , -1000 , -1000);
    }

    void Start () {}
    #endregion
    #region 获取对象池实例  
    /// <summary>
    /// 获取对象池实例  
    /// </summary>
    /// <returns>The instance.</returns>
    public static Pool GetInstance()  
    {  
        // The null check and the creation run under a lock on the Pool type, so two callers racing
        // on the first call still share one instance.
        lock(typeof(Pool))  
        {  
            if (instance==null)  
            {  
                instance =new Pool();  
            }  
            return instance;  
        }  

    }  
    #endregion
    #region 预加载对象池对象数量  
    /// <summary>
    /// 预加载对象池对象数量
    /// </summary>
    /// <param name="type">对象类型  </param>
    /// <param name="goprefab"> 游戏对象</param>
    /// <param name="count">预加载数量</param>
    public void PreLoadObject(string type,GameObject  goprefab, int count)  
    {  
        ArrayList list =(ArrayList)Container[type];  
        if (list == null)  
        {  
            list = new ArrayList ();  
            Container [type]=list;
        }  
        // A count of zero or less creates nothing but still registers an empty list for the key.
        for (int i=0;i<count;i++)  
        {  
            GameObject gameobject=(GameObject)UnityEngine.Object.Instantiate(goprefab);  
            //齐活的游戏对象装在商车箱里才能运到对象池里 
            gameobject.AddComponent("PoolType");  
            // The PoolType tag records the key so FreeGameObject can later return the object to
            // this same list.
            PoolType type_filter=gameobject.GetComponent<PoolType>();  
            type_filter.Type=type;  
            gameobject.transform.position = HideLocation;
            gameobject.name = type;
            // Preloaded objects start inactive; GetGameObjectInactive hands them out in that
            // state, while GetGameObject activates them.
            gameobject.SetActive(false);
            list.Add(gameobject);  
        }  

    }  
    #endregion
    #region 根据类型来获取对象池对象  
    //---------------------A Type’s Chicken-------------------------  
    //if your beggin for GameObject.you should PreLoadObject,call GetGameObject and FreeGameObject.  
    //if your beggin for class what you define,you can call GetObject join FreeObject;  
    public object GetObject(string type,Type classtype)  
    {  
        //牛棚里到底有没有这个鸡  
        ArrayList list =(ArrayList)Container[type];  
        if (list == null)  
        {  
            list = new ArrayList ();  
            Container[type]=list;  
        }  
        //如果牛棚有这个鸡，就得以最快最帅的方式抓出来 
        if (list.Count>0)  
        {
            // Taking from the end means RemoveAt shifts nothing, and the most recently freed
            // object comes back first; when the list is empty a fresh classtype instance is
            // created below, and it joins the list only once FreeObject is called.
            object obj=list[list.Count-1];
            list.RemoveAt(list.Count-1);  
            return obj;
        }  
        //如果没有这个鸡就杀鸡取卵  
        return Activator.CreateInstance(classtype);  
    }  
    #endregion
    #region 根据类型获取一个游戏对象  

    /// <summary>
    /// 根据类型获取一个游戏对象  
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="goprefab">游戏对象</param>
    /// <param name="pos">坐标</param>
    /// <param name="rotation">角度</param>
    /// <returns>The game object.</returns>
    public GameObject GetGameObject(string type,GameObject  goprefab, Vector3 pos, Vector3 rotation)  
    {
        return GetGameObjectBase(type, goprefab, pos, rotation, true);
    }  
    #endregion
    #region 根据类型获取一个游戏对象  

    /// <summary>
    /// 根据类型获取一个游戏对象  
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="goprefab">游戏对象</param>
    /// <param name="pos">坐标</param>
    /// <param name="rotation">角度</param>
    /// <returns>The game object.</returns>
    public GameObject GetGameObjectInactive(string type,GameObject  goprefab, Vector3 pos, Vector3 rotation)  
    {  
        // Same lookup as GetGameObject but leaves the active state untouched: pooled objects stay
        // inactive, while a freshly instantiated one keeps whatever state the prefab had.
        return GetGameObjectBase(type, goprefab, pos, rotation, false);
    }  
    #endregion

    #region 根据类型获取一个游戏对象  


    //all get functions will call
    private GameObject GetGameObjectBase(string type, GameObject goprefab, Vector3 pos, Vector3 rotation, bool active)
    {
        ArrayList list = (ArrayList)Container[type];
        if (list == null)
        {
            list = new ArrayList();
            Container[type] = list;
        }
        GameObject obj = null;
        if (list.Count > 0)
        {
            // A reused object always gets pos and rotation, even zero ones; localPosition is
            // relative to its current parent, which is the "Pool" object for anything returned
            // through FreeGameObject.
            obj = (GameObject)list[list.Count - 1];
            obj.transform.localPosition = pos;
            obj.transform.localEulerAngles = rotation;
            list.RemoveAt(list.Count - 1);

        }
        else
        {
            obj = (GameObject)UnityEngine.Object.Instantiate(goprefab);
            // For a new instance a zero vector means keep the prefab's own value, so passing
            // Vector3.zero for both leaves the clone where Instantiate placed it.
            if (pos != Vector3.zero)
            {
                obj.transform.localPosition = pos;
            }
            if (rotation != Vector3.zero)
            {
                obj.transform.localEulerAngles = rotation;
            }
            //齐活的游戏对象装在商车箱里才能运到对象池里 
            obj.AddComponent("PoolType");
            PoolType typeobj = obj.GetComponent<PoolType>();
            // Tagging here lets objects that were never preloaded be returned with FreeGameObject
            // as well.
            typeobj.Type = type;
        }
        //根据active的值决定是否显示  
        if (active == true && obj.activeSelf == false)
        {
            obj.SetActive(true);
        }

        return obj;
    }

    /// <summary>
    /// 检查池中有没有对象，脚本里先用下	
    /// </summary>
    /// <param name="type">游戏对象类型</param>
    /// <returns>The pool object.</returns>
    public int CheckPoolObjCount(string type)
    {
        // Counts only idle objects waiting in the list; an unknown key gives 0 without creating a
        // list.
        ArrayList list = (ArrayList)Container[type];
        if (list != null)
        {
            return list.Count;
        }
        return 0;
    }

    #endregion
    #region 释放一个游戏对象，返回对象池  
    /// <summary>
    /// 释放一个游戏对象，返回对象池  
    /// </summary>
    /// <param name="gameobject">Gameobject.</param>
    public void FreeGameObject(GameObject gameobject)
    {

        if (gameobject == null)
        {
            return;
        }
        //先获取gameobject的类型  
        gameobject.transform.parent = GetParent().transform;
        // The object is reparented before this check, so one without a PoolType ends up under the
        // "Pool" object but stays active and is not stored.
        PoolType pooltype = gameobject.GetComponent<PoolType>();
        if (pooltype != null)
        {
            ArrayList list = (ArrayList)Container[pooltype.Type];
            if (list == null)
            {
                list = new ArrayList();
                Container[pooltype.Type] = list;
            }
            // Deactivating before storing keeps idle pooled objects out of the scene's updates and
            // rendering.
            gameobject.SetActive(false);
            try
            {
                gameobject.transform.position = HideLocation;
                //然后把游戏对象装进类型所对应的船帆布袋，准备扬帆起航。  
                list.Add(gameobject);
            }
            catch
            {
                //apearently we are mistaken
            }
        }
    }

    /// <summary>
    /// Recreates the "Pool" holder if it is missing or was destroyed, for example by a scene load,
    /// since Unity's null comparison is true for destroyed objects.
    /// </summary>
    private GameObject GetParent()
    {
        if (PoolParent == null)
        {
            PoolParent = new GameObject("Pool");
        }
        return PoolParent;
    }


    #endregion

    #region 释放一个类对象，返回对象池  

    /// <summary>
    /// 释放一个类对象，返回对象池 
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="obj">对象</param>
    public void FreeObject(string type, object obj)
    {
        if (obj == null)
        {
            return;
        }
        // Entries are not checked for duplicates, so freeing the same object twice puts two
        // references to it in the list.
        ArrayList list = (ArrayList)Container[type];
        if (list == null)
        {
            list = new ArrayList();
            Container[type] = list;
        }
        list.Add(obj);
    }
    #endregion

    #region 清除对象池  
    /// <summary>
    /// 清除对象池  
    /// </summary>
    public void Clean()
    {
        // Only GameObject entries are destroyed; other pooled objects are simply released along
        // with the old table.
        IDictionaryEnumerator ide = Container.GetEnumerator();
        while (ide.MoveNext())
        {
            DictionaryEntry de = (DictionaryEntry)ide.Current;
            ArrayList list = (ArrayList)de.Value;
            foreach (object t in list)
                if (t is GameObject)
                    UnityEngine.Object.Destroy((GameObject)t);
        }
        // Replacing the table after the loop, rather than clearing it inside, avoids modifying the
        // Hashtable while it is being enumerated.
        Container = new Hashtable();
    }
    #endregion



}

/// <summary>
/// Component that stores the pool key of a GameObject created by PreLoadObject or
/// GetGameObjectBase.
/// </summary>
public class PoolType : MonoBehaviour {

    public string Type;
   
}
