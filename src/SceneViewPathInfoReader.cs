/*
 * Loads named camera paths for iTween into a dictionary keyed by path name, and builds path
 * objects from them on request. Initialize first reads a JSON file of paths. It then reads an XML
 * file from the same directory, whose entries overwrite any JSON path of the same name, and
 * finally sets up a prefab cache. InitializeiTweenPathEX looks a name up in that dictionary,
 * instantiates the cached prefab, and copies the name, play time and nodes onto its iTweenPathEX
 * component. The parsed XML root is kept in dom so callers can list path names, and the prefab
 * cache is a static field, released in Uninitialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using Common;
using Mono.Xml;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// 使用介绍:
/// 使用该类存储并加载用于iTween为场景摄像机运镜的数据
/// 
/// 使用时，需先将存有曲线数据的结构加载到一个iTweenPathEX上（因为可以传递曲线名称【注意：是曲线名称，不是iTweenPath名称】，所以iTweenPathEX必须放在一个gameobject上），
/// 然后通过iTween类的方法将命名后的iTweenPathEX执行即可
/// 
/// <remarks>
/// InitInfoReader:类作用为，【读取json与xml数据文件中的所有曲线数据】存储到【m_sceneView_iTweenPaths字典】里去，然后可以通过类中的字典访问所有曲线
///     
/// InitPrefabCache:类作用为【加载作为prefab的资源存储到ms_iTweenPathEX_Prefab中】
/// 
/// InitializeiTweenPathEX:类作用为【动态初始化一个iTweenPathEX设置曲线数据给iTweenPathEX，方便iTween类使用运镜】
/// </remarks>
/// </summary>
public class SceneViewPathInfoReader:Singleton<SceneViewPathInfoReader>
{
    /// <summary>
    /// 编辑器保存的鏡頭的json數據的檔案名稱
    /// </summary>
    public static readonly string msr_sceneViewiTweenDataFileName = "SceneViewiTweenData.json";

    /// <summary>
    /// xml文件的名字
    /// </summary>
    public static readonly string msr_sceneViewiTweenDataFileName_XML = "SceneViewiTweenData.xml";
    /// <summary>
    /// xml文件的根节点的名字
    /// </summary>
    public static readonly string msr_sceneViewiTweenData_XMLRoot = "SceneViewiTweenData";

    /// <summary>
    /// 用作prefab的iTweenPathEX的資源地址（AssetBundle版本同時存在）
    /// </summary>
    private static readonly string msr_sceneViewiTweenPathEXPrefabPath = "Default/Scene/SceneView/MovePathSample";

    /// <summary>
    /// prefab的單例，不再重複創建物體
    /// </summary>
    private static Common.CommonHelper.ContainerUtils.CacheDataByCommand<GameObject> ms_iTweenPathEX_Prefab;

    /// <summary>
    /// Keys read from each JSON sample object by GetSingleiTweenData; the XML reader uses its own
    /// literal attribute names instead.
    /// </summary>
    private static readonly string msr_vec3_x = "x";
    private static readonly string msr_vec3_y = "y";
    private static readonly string msr_vec3_z = "z";
    private static readonly string msr_curveTime = "curveTime";

    /// <summary>
    /// Root element of the XML path file, set by InitSceneViewPathXML; each direct child is one
    /// path whose tag is the path name.
    /// </summary>
    private SecurityElement dom;

    /// <summary>
    /// 讀取場景中用於iTween路徑（專門為鏡頭設計）的數據的存儲字典
    /// </summary>
    private Dictionary<string, iTweenPathEXData> m_sceneView_iTweenPaths = new Dictionary<string, iTweenPathEXData>();
    /// <summary>
    /// Filled by InitInfoReader and InitSceneViewPathXML; callers get the live dictionary, so
    /// changes they make affect later InitializeiTweenPathEX calls.
    /// </summary>
    public Dictionary<string, iTweenPathEXData> sceneView_iTweenPaths
    {
        get
        {
            return m_sceneView_iTweenPaths;
        }
    }

    public SecurityElement getDom{
        get
        {
            return dom;
        }
    }

    /// <summary>
    /// Returns one tag per direct child of dom, in document order; a slot stays null when that
    /// child is not a SecurityElement, and the whole result is null before dom is loaded.
    /// </summary>
    public string[] getAllExistsPathNames
    {
        get
        {
            if (null != dom)
            {
                ArrayList children = dom.Children;
                if (null != children)
                {
                    string[] pathNames = new string[children.Count];
                    for (int i = 0; i < children.Count;i++)
                    {
                        SecurityElement child = children[i] as SecurityElement;
                        if (null != child)
                        {
                            pathNames[i] = child.Tag;
                        }
                    }
                    return pathNames;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Builds path data from one XML path element: each child of its Nodes element with parsable x,
    /// y and z attributes becomes a node, and a curveTime child's Time attribute sets the duration.
    /// The result is null unless at least one node parsed, so a path with only a time is dropped.
    /// curveName is not set here.
    /// </summary>
    public iTweenPathEXData GetXMLNodeEXData(SecurityElement tagNode)
    {
        if (null != tagNode)
        {
            iTweenPathEXData iTweenData = new iTweenPathEXData();
            bool bValid = false;

            SecurityElement Nodes = tagNode.SearchForChildByTag("Nodes");
            if (null != Nodes)
            {
                ArrayList children = Nodes.Children;
                for (int i = 0; i < children.Count; i++)
                {
                    float x = 0;
                    float y = 0;
                    float z = 0;
                    SecurityElement child = children[i] as SecurityElement;
                    if (null != child)
                    {
                        // The && chain short-circuits, so a node missing any coordinate is skipped
                        // whole rather than added with zeros.
                        if (float.TryParse(child.Attribute("x"), out x) &&
                            float.TryParse(child.Attribute("y"), out y) &&
                            float.TryParse(child.Attribute("z"), out z))
                        {
                            bValid = true;
                            iTweenData.nodes.Add(new Vector3(x, y, z));
                        }
                    }
                }
            }

            SecurityElement curveTimeAtt = tagNode.SearchForChildByTag("curveTime");
            if (null != curveTimeAtt)
            {
                float t = 0;
                // When Time is missing or unparsable, curveTime keeps the class default of 1.
                if (float.TryParse(curveTimeAtt.Attribute("Time"), out t))
                {
                    iTweenData.curveTime = t;
                }
            }

            if (bValid)
            {
                return iTweenData;
            }
        }

        return null;
    }

    /// <summary>
    /// 设定存储iTweenPath相关的所有信息，即用于初始化iTweenPathEX的基础信息
    /// </summary>
    public void InitInfoReader()
    {
        // The JSON file lives in GameFilePathDef.MinimapDirPath; when it is absent the JSON step
        // is skipped and the dictionary is not cleared, so existing entries stay until XML entries
        // replace them.
        string sourcePathStr = string.Format("{0}/{1}", GameFilePathDef.MinimapDirPath, msr_sceneViewiTweenDataFileName);
        if (File.Exists(sourcePathStr))
        {
            if (null != m_sceneView_iTweenPaths)
            {
                m_sceneView_iTweenPaths.Clear();
            }

            using (Stream fileStream = new FileStream(sourcePathStr, FileMode.Open, FileAccess.Read))
            {
                using (var sr = new StreamReader(fileStream, Encoding.UTF8))
                {
                    if (null != sr)
                    {
                        string sourceStr = sr.ReadToEnd();
                        if (!string.IsNullOrEmpty(sourceStr))
                        {
                            // The root must be a JSON object whose keys are path names and whose
                            // values are arrays of samples; any other root shape adds nothing.
                            JSONNode root = JSON.Parse(sourceStr);
                            if (root != null)
                            {
                                JSONClass clsData = root as JSONClass;
                                if (null != clsData)
                                {
                                    foreach (var pair in clsData)
                                    {
                                        string nodeName = pair.Key;
                                        JSONNode node = pair.Value;

                                        if (!string.IsNullOrEmpty(nodeName) && null != node)
                                        {
                                            iTweenPathEXData singleiTweenData = GetSingleiTweenData(nodeName, node);
                                            if (null != singleiTweenData)
                                            {
                                                // Indexer assignment, so a repeated key keeps the
                                                // last parsed path instead of throwing.
                                                m_sceneView_iTweenPaths[nodeName] = singleiTweenData;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Runs after the JSON pass whether or not the JSON file existed, so XML paths win over
        // JSON paths with the same name.
        InitSceneViewPathXML();
    }

    /// <summary>
    /// 设定存储pathEX的Prefab相关的所有信息
    /// </summary>
    public void InitPrefabCache()
    {
        // Only the first call creates the cache; later calls keep the existing one until
        // Uninitialize nulls it.
        if (null == ms_iTweenPathEX_Prefab)
        {
            // Loader delegate: loads the prefab by asset path and makes sure it carries an
            // iTweenPathEX component before it is handed out. It returns null when loading fails.
            var prefabByCommandMethod = new Common.CommonHelper.ContainerUtils.CacheDataByCommand<GameObject>.CacheDataByCommandMethod(() =>
            {
                GameObject prefab = null;

                prefab = ResourcesManager.sharedInstance.SyncLoadUIAsset<GameObject>(msr_sceneViewiTweenPathEXPrefabPath);
                if (null != prefab)
                {
                    UnityUtils.RequireComponent<iTweenPathEX>(prefab);
                }

                return prefab;
            });

            ms_iTweenPathEX_Prefab = new Common.CommonHelper.ContainerUtils.CacheDataByCommand<GameObject>(
                prefabByCommandMethod, 
                () =>
                {
                    return true;
                });
        }
    }

    /// <summary>
    /// Order matters: paths are read before the cache is set up, and both must be done before
    /// InitializeiTweenPathEX can return true.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        InitInfoReader();
        InitPrefabCache();
    }

    public override void Uninitialize()
    {
        // Releasing and nulling the static cache lets a later InitPrefabCache build a fresh one.
        if (null != ms_iTweenPathEX_Prefab)
        {
            ms_iTweenPathEX_Prefab.Release();
            ms_iTweenPathEX_Prefab = null;
        }
    }

    /// <summary>
    /// （单个曲线数据的）安全解析器
    /// </summary>
    private float GetAttributeData(JSONNode node, string attributeName)
    {
        if (null != node)
        {
            JSONClass clsData = node as JSONClass;
            if (null != clsData)
            {
                string strNodeData = clsData[attributeName];
                if (!string.IsNullOrEmpty(strNodeData))
                {
                    float nodeData = 1;
                    if (float.TryParse(strNodeData, out nodeData))
                    {
                        return nodeData;
                    }
                }
            }
        }

        return 1.0f;
    }

    /// <summary>
    /// 获取单个iTween【曲线依附数据】
    /// </summary>
    public iTweenPathEXData GetSingleiTweenData(string nodeName, JSONNode singleiTweenNode)
    {
        if (null != singleiTweenNode)
        {
            JSONArray clsData = singleiTweenNode as JSONArray;
            if (null != clsData)
            {
                if (clsData.Count > 0)
                {
                    iTweenPathEXData iTweenData = new iTweenPathEXData();
                    for (int i = 0; i < clsData.Count; i++)
                    {
                        JSONNode Sample_node = clsData[i];
                        if (0 == i)
                        {
                            iTweenData.curveTime = GetAttributeData(Sample_node, msr_curveTime);
                        }

                        iTweenData.nodes.Add(new Vector3(
                            GetAttributeData(Sample_node, msr_vec3_x),
                            GetAttributeData(Sample_node, msr_vec3_y), 
                            GetAttributeData(Sample_node, msr_vec3_z)));
                    }

                    iTweenData.curveName = nodeName;
                    return iTweenData;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 初始化iTweenEX类
    /// </summary>
    /// <param name="iTweenPathEXName">曲线名字，它与曲线依附数据对应</param>
    /// <param name="initediTweenPathEX">被初始化的iTweenPathEX</param>
    /// <returns>true|成功 false|失败</returns>
    public bool InitializeiTweenPathEX(string iTweenPathEXName, ref iTweenPathEX initediTweenPathEX)
    {
        bool bResult = false;
        iTweenPathEXData tempiTweenPathEXData = null;
        if (null != m_sceneView_iTweenPaths)
        {
            m_sceneView_iTweenPaths.TryGetValue(iTweenPathEXName, out tempiTweenPathEXData);
        }

        if (null != tempiTweenPathEXData && tempiTweenPathEXData.nodes.Count > 0)
        {
            // Cleared first so that a failed instantiation reports false through the null check
            // below, rather than leaving the caller's old component in place.
            initediTweenPathEX = null;
            tempiTweenPathEXData.curveName = iTweenPathEXName;
            InitPrefab(tempiTweenPathEXData, ref initediTweenPathEX);
            bResult = null != initediTweenPathEX;
        }

        return bResult;
    }

    /// <summary>
    /// 加载iTweenPath的相关路径【资源】
    /// </summary>
    private void InitPrefab(iTweenPathEXData pathData, ref iTweenPathEX initediTweenPathEX)
    {
        if (null != pathData && null != ms_iTweenPathEX_Prefab)
        {
            GameObject prefab = ms_iTweenPathEX_Prefab.GetCacheData();
            if (null != prefab)
            {
                GameObject gameObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
                if (null != gameObj)
                {
                    gameObj.name = pathData.curveName;

                    initediTweenPathEX = UnityUtils.RequireComponent<iTweenPathEX>(gameObj);
                    if (null != initediTweenPathEX)
                    {
                        initediTweenPathEX.PathName = pathData.curveName;
                        initediTweenPathEX.totalPlayTime = pathData.curveTime;
                        initediTweenPathEX.nodes = pathData.nodes;//注意浅拷贝
                    }
                }
            }
        }
    }

    public static string xmlFilePath
    {
        get
        {
            return string.Format("{0}/{1}", GameFilePathDef.MinimapDirPath, msr_sceneViewiTweenDataFileName_XML);
        }
    }

    /// <summary>
    /// Creates an empty XML file when none exists so loading has something to open. It falls back
    /// to an empty root element when parsing yields nothing, then adds every child path that
    /// GetXMLNodeEXData accepts, keyed by its tag.
    /// </summary>
    public void InitSceneViewPathXML()
    {
        string filePath = xmlFilePath;

        if (!File.Exists(filePath))
        {
            using (FileStream stream = File.Create(filePath))
            {
                if (null != stream)
                {
                    stream.Flush();
                    stream.Close();
                }
            }
        }

        SecurityParser p = MonoXmlUtils.LoadXml(filePath);
        if (null != p)
        {
            dom = p.ToXml();
        }

        // An empty or unparsable file leaves dom null here; an empty root element with the
        // expected name keeps getDom and getAllExistsPathNames usable.
        if (null == dom)
        {
            dom = new SecurityElement(msr_sceneViewiTweenData_XMLRoot);
        }

        if (null != dom)
        {
            ArrayList children = dom.Children;
            if (null != children)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    SecurityElement child = children[i] as SecurityElement;
                    if (null != child)
                    {
                        iTweenPathEXData tempData = GetXMLNodeEXData(child);
                        if (null != tempData)
                        {
                            m_sceneView_iTweenPaths[child.Tag] = tempData;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// SecurityElement.SearchForChildByTag looks only at direct children of the root, so nodePath
    /// is a single tag, not a nested path.
    /// </summary>
    private SecurityElement GetXMLNode(string nodePath)
    {
        if (null != dom)
        {
            return dom.SearchForChildByTag(nodePath);
        }

        return null;
    }

    /// <summary>
    /// sceneviewiTween的主键Key，也即iTween的Path[曲线名字]，和它对应的曲线数据类
    /// </summary>
    public class iTweenPathEXData
    {
        /// <summary>
        /// 曲线对应的各个结点
        /// </summary>
        public List<Vector3> nodes = new List<Vector3>();

        /// <summary>
        /// 曲线的运行时间
        /// </summary>
        public float curveTime = 1;

        /// <summary>
        /// 曲线的名字
        /// </summary>
        public string curveName = string.Empty;
    }
}
