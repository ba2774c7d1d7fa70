/*
 * Draws the running distance and the coin count as textured digit quads on two meshes, using a
 * digit atlas read once from the RunNumbers JSON resource. Each frame Update passes both numbers
 * to UpdateInfo, which does nothing unless the value changed. SplitNum then breaks the value into
 * digits, ReAllocMesh rebuilds vertices and triangles only when the digit count changes, and SetUV
 * points each quad at its digit in the atlas. DistanceInfo holds one counter's mesh, layout sizes
 * and last value, so the two counters never share state.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 用于显示跑动中的距离以及金币数量
/// </summary>
class DistanceInfo
{
    /// <summary>
    /// 此对象渲染用的网格对象
    /// </summary>
    public Mesh mMesh;

    /// <summary>
    /// 网格对应的UV
    /// </summary>
    public Vector2[] mUV;

    /// <summary>
    /// 上一次数值（便于查询是否需要更改）
    /// </summary>
    public int mPreNum;

    /// <summary>
    /// 长度分割
    /// </summary>
    public int mLenSplit;

    /// <summary>
    /// 数值分割
    /// </summary>
    public int[] mSplit;

    /// <summary>
    /// 数值宽度间隔
    /// </summary>
    public float mW;

    /// <summary>
    /// 数值长度间隔（数字上下边高度）
    /// </summary>
    public float mH;

    /// <summary>
    /// 所有数值占用的长度
    /// </summary>
    public float mRectW;

    //构造
    public DistanceInfo()
    {
        mLenSplit = 0;
        mPreNum = 0;
        // Ten slots hold every digit of a non-negative int, whose largest value has 10 digits.
        // SplitNum fills them least significant first.
        mSplit = new int[10];
    }
};


/// <summary>
/// 显示跑动距离
/// </summary>
public class Distance : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before the first frame, since Update reads it every frame.
    /// </summary>
    public Statistics3d Statistics;
    /// <summary>
    /// 贴图数据信息
    /// </summary>
    Rect[] mImgsDatas = new Rect[10];

    /// <summary>
    /// 跑图计数信息
    /// </summary>
    DistanceInfo mRun = new DistanceInfo();

    /// <summary>
    /// 金币计数信息
    /// </summary>
    DistanceInfo mCoin = new DistanceInfo();

	// Use this for initialization
	void Start () 
    {
        //解析跑步距离数编号数据
        parseRunData();

        //找到并赋值跑步处理对象
        GameObject go = GameObject.FindGameObjectWithTag("RUNNUMBERS");
        // Reading filter.mesh gives this object its own mesh instance, so rewriting it leaves the
        // shared asset alone.
        MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
        mRun.mMesh = filter.mesh;
        // Run digits are 0.3 wide and 0.38 high. At five or more digits they are squeezed into a
        // total width of 1.2.
        mRun.mW = 0.3f;
        mRun.mH = 0.38f;
        mRun.mRectW = 1.2f;

        //找到并赋值金币处理对象
        GameObject go2 = GameObject.FindGameObjectWithTag("COINNUMBERS");
        MeshFilter filter2 = (MeshFilter)go2.GetComponent(typeof(MeshFilter));
        mCoin.mMesh = filter2.mesh;
        // Coin digits are 0.24 wide and 0.3 high. At five or more digits they are squeezed into a
        // total width of 1.12.
        mCoin.mW = 0.24f;
        mCoin.mH = 0.3f;
        mCoin.mRectW = 1.12f;
    }

    /// <summary>
    /// 重新分配mesh，准备纹理次数变化
    /// </summary>
    /// <param name="info"></param>
    void ReAllocMesh(DistanceInfo info)
    {
        //每次都重新分配再处理，（其实可以直接赋一个无限长度数组即可，数组远比分配mesh开销小）
        info.mUV = new Vector2[info.mLenSplit * 4];

        //三角形顶点索引数据，每个矩形4个顶点，6个索引
        int[] indices = new int[info.mLenSplit * 6];

        //每个矩形有4个顶点
        Vector3[] vertex = new Vector3[info.mLenSplit * 4];

        //宽索引
        int ind = 0;
        //长索引
        int len = 0;

        //开始位置
        float cpx = 0;
        float cpy = 0;

        float w = info.mW;
        float h = info.mH;

        //如果长度够就以配置值分配，如果长度不够，平分
        if (info.mLenSplit >= 5)
        {
            // Five or more digits share mRectW. For the run counter, six digits get 1.2 / 6 = 0.2
            // each instead of 0.3.
            w = info.mRectW / info.mLenSplit;
        }
        else//需要求文字开始位置
        {
            // Fewer digits keep width mW and are centred in a four-digit span. Two run digits
            // start at (4 - 2) * 0.3 / 2 = 0.3 and end at 0.9, while four digits start at 0.
            cpx = (4 - info.mLenSplit) * info.mW / 2;
        }

        for (int n = 0; n < info.mLenSplit; n++)
        {
            //构建mesh
            indices[ind] = 0 + len;
            // Each quad is two triangles, 0-1-2 and 0-2-3, offset by len, the index of its first
            // vertex.
            indices[ind + 1] = 1 + len;
            indices[ind + 2] = 2 + len;
            indices[ind + 3] = 0 + len;
            indices[ind + 4] = 2 + len;
            indices[ind + 5] = 3 + len;
            //左上
            vertex[len].Set(cpx, cpy, 0);
            //左下
            vertex[len + 1].Set(cpx, cpy + h, 0);
            //右下
            vertex[len + 2].Set(cpx + w, cpy + h, 0);
            //右上
            vertex[len + 3].Set(cpx + w, cpy, 0);

            // Advance to the next quad: six indices, four vertices and one digit width to the
            // right.
            ind += 6;
            len += 4;
            cpx += w;
        }
        // Only vertices and triangles change here. SetUV fills the freshly sized mUV, so it must
        // run after this whenever the length changes.
        info.mMesh.vertices = vertex;
        info.mMesh.triangles = indices;
        info.mMesh.RecalculateNormals();
    }

    /// <summary>
    /// 设置UV数据
    /// </summary>
    /// <param name="info"></param>
    void SetUV(DistanceInfo info)
    {

        //宽索引
        int ind = 0;
        // Walks mSplit backwards so the first, leftmost quad gets the most significant digit. 1234
        // stored as 4,3,2,1 is drawn as 1,2,3,4.
        for (int n = info.mLenSplit - 1; n >= 0; n--)
        {
            int num = info.mSplit[n];
            Rect datas = mImgsDatas[num];
            // Vertex 0 at y 0 takes the digit's bottom-left corner and vertex 1 at y h its
            // top-left, then top-right and bottom-right, matching the vertex order in ReAllocMesh.
            info.mUV[ind + 0].Set(datas.x, datas.height);
            info.mUV[ind + 1].Set(datas.x, datas.y);
            info.mUV[ind + 2].Set(datas.width, datas.y);
            info.mUV[ind + 3].Set(datas.width, datas.height);
            ind += 4;
        }
        info.mMesh.uv = info.mUV;
    }

    /// <summary>
    /// 解析数字所对应的贴图信息
    /// </summary>
    void parseRunData()
    {
        //打开资源
        TextAsset json = Resources.Load("RunNumbers") as TextAsset;

        //解码
        string jsonStr = json.text;
        // The casts below expect the decoder to return objects as Hashtable and numbers as double.
        // A missing entry makes Start throw.
        Hashtable map = (Hashtable)Procurios.Public.JSON.JsonDecode(jsonStr);

        //图片的尺寸
        Hashtable meta = (Hashtable)map["meta"];
        Hashtable size = (Hashtable)meta["size"];
        double h = (double)size["h"];
        double w = (double)size["w"];

        //获取图片数组
        Hashtable frame = (Hashtable)map["frames"];

        // The atlas frames must be named 0.png to 9.png, and the digit is the index into
        // mImgsDatas.
        for (int n = 0; n < 10; n++)
        {
            //编号键
            string key = "" + n + ".png";

            //获取数据区间
            Hashtable item = (Hashtable)frame[key];
            Hashtable item2 = (Hashtable)item["frame"];
            double x = (double)item2["x"];
            double y = (double)item2["y"];
            double w2 = (double)item2["w"];
            double h2 = (double)item2["h"];

            //UV
            float vx = (float)(x / w);
            // vx and vw are the left and right u, and vy and vh the top and bottom v. The flip h -
            // y treats frame y as counted from the top of the sheet. A 256 by 64 sheet with a
            // digit at x 32, y 0, w 16, h 32 gives vx 0.125, vy 1, vw 0.1875, vh 0.5.
            float vy = (float)((h - y) / h);
            float vw = (float)((x + w2) / w);
            float vh = (float)((h - y - h2) / h);
            // The Rect fields therefore hold left, top, right and bottom rather than position and
            // size, and SetUV reads them that way.
            mImgsDatas[n] = new Rect(vx, vy, vw, vh);
        }
    }

    /// <summary>
    /// 更新数据，每一帧
    /// </summary>
    void Update()
    {
        UpdateInfo(mRun, this.Statistics.CurrentMeter);
        UpdateInfo(mCoin, this.Statistics.CurrentGoldCount);
    }

    void UpdateInfo(DistanceInfo info, int num)
    {
        // Negative values are skipped and the last drawn number stays, because SplitNum and the
        // atlas lookup only handle digits 0 to 9.
        if (num < 0)
        {
            return;
        }

        //如果前后数值改变，重设网格
        if (num != info.mPreNum)
        {
            //缓存数据
            info.mPreNum = num;

            //分离出长度，如果长度有变化，渲染网格
            int len = SplitNum(info);
            // The mesh is rebuilt only when the digit count changes, as from 99 to 100, while 41
            // to 42 only rewrites UVs. Because mPreNum and mLenSplit both start at 0, an initial
            // value of 0 builds nothing until the number first changes.
            if (info.mLenSplit != len)
            {
                info.mLenSplit = len;
                ReAllocMesh(info);
            }

            //逆序统计数字是几，再设置贴图数据
            SetUV(info);
        }
    }

    /// <summary>
    /// 分离数据到每个字位，返回所占长度
    /// </summary>
    int SplitNum(DistanceInfo info)
    {
        // Peels off digits with % 10 and / 10. 507 stores 7, 0, 5 and returns 3, and 0 stores 0
        // and returns 1.
        int sl = 0;
        int num = info.mPreNum;
        while (num >= 10)
        {
            int v = num % 10;
            info.mSplit[sl] = v;
            num = num / 10;
            sl++;
        }
        info.mSplit[sl] = num;
        return sl + 1;
    }
}
