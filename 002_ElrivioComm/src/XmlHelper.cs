/*
 * Wraps one XML file, found at the dataPath app setting plus a per-user folder plus the given name
 * and .xml, and reads or edits it through XPath expressions. The constructor fixes that path and
 * writes a document holding only the root element when the file is absent or empty. Each public
 * operation reloads the whole file into a fresh XmlDocument, changes it in memory and saves it
 * back, so no parsed state carries over between calls. Most operations first probe with
 * IsXmlOccupy and give up when the file cannot be opened for read/write. UpdateSiblingNode and
 * UpdateIsDownNode run the root's inner XML through DesSecurity.DesDecrypt before working and
 * DesEncrypt before saving; the other operations use the stored text as it is.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Configuration;

namespace Elrivio.Comm
{
    /// <summary>
    ///XmlHelper 的摘要说明
    /// </summary>
    public class XmlHelper
    {

        #region 声明变量

        /// <summary>
        /// Key passed to DesSecurity.DesDecrypt and DesEncrypt in UpdateSiblingNode and
        /// UpdateIsDownNode.
        /// </summary>
        private const string DESKEY = "CHANGEME";

        private ILog logger = LogManager.GetLogger(typeof(XmlHelper));
        /// <summary>
        /// Full path of the managed file, set once by the constructor; it stays empty if the
        /// constructor throws before assigning it, and later operations then return their failure
        /// values.
        /// </summary>
        private string xmlFile = string.Empty;
        /// <summary>
        /// Scratch fields overwritten by each operation; nothing reads their values from an earlier
        /// call.
        /// </summary>
        private XmlDocument xmldoc;
        private System.Xml.XmlNode xmlnode;
        private System.Xml.XmlElement xmlelem;

        /// <summary>
        /// Values for the Win32 _lopen call in IsXmlOccupy: a -1 handle marks failure, and the
        /// combined flags ask for read/write access without denying sharing to others.
        /// </summary>
        public readonly IntPtr HFILE_ERROR = new System.IntPtr(-1);
        public const int OF_READWRITE = 2;
        public const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// kernel32 imports used by IsXmlOccupy to open and immediately close a probe handle.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);
        #endregion

        public XmlHelper(string fileName, string userName, string rootName)
        {
            try
            {
                string tempPath = ConfigurationManager.AppSettings["dataPath"] + Path.DirectorySeparatorChar + userName + Path.DirectorySeparatorChar;
                FileInfo tmpFile = new System.IO.FileInfo(tempPath);
                if (!System.IO.Directory.Exists(tmpFile.DirectoryName))
                {
                    System.IO.Directory.CreateDirectory(tmpFile.DirectoryName);
                }
                xmlFile = tempPath + fileName + ".xml";
                if (!File.Exists(xmlFile))
                {
                    CreateXml(xmlFile, rootName);
                }
                else if (File.Exists(xmlFile))   //VS2008bug,当读取0kb大小的xml文件时，会抛出"未预期的文件结尾"异常
                {
                    // XmlDocument.Load throws on an empty file, so a file whose text is empty
                    // after trimming NUL characters is rewritten with a bare root; a file holding
                    // only spaces or line breaks is not treated as empty.
                    var xmlBody = System.IO.File.ReadAllText(xmlFile).Trim('\0');
                    if (string.IsNullOrEmpty(xmlBody))
                    {
                        CreateXml(xmlFile, rootName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged; the object is still constructed and later calls
                // report failure through their return values.
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 手动创建xml文档
        /// </summary>
        /// <param name="xmlFile"></param>
        private static void CreateXml(string xmlFile, string rootName)
        {
            XmlDocument doc = new XmlDocument();
            // The root name is concatenated without escaping, so it must be a valid XML element
            // name or setting InnerXml throws; Save writes the file in the gb2312 encoding named
            // in the declaration.
            doc.InnerXml = "<?xml version=\"1.0\" encoding=\"gb2312\"?><" + rootName + "></" + rootName + ">";
            doc.Save(xmlFile);
        }

        #region 增、删、改
        /// <summary>
        /// 添加子节点与赋值
        /// </summary>
        /// <param name="NewNodeName">添加的父节点名</param>
        /// <param name="HasAttributes">是否存在属性</param>
        /// <param name="fatherNode">父节点路径</param>
        /// <param name="htAtt">节点属性</param>
        /// <param name="dicNode">属性Key属性，Value值</param>
        /// <returns></returns>
        public bool InsertNode(string NewNodeName, bool HasAttributes, string fatherNode, Hashtable htAtt, Dictionary<string, string> dicNode)
        {
            try
            {
                // Returns false without touching the file when the probe open fails.
                if (IsXmlOccupy()) return false;
                //装载XML文件
                xmldoc = new System.Xml.XmlDocument();
                // A null resolver keeps Load from fetching external resources such as DTDs; every
                // load in this class sets it.
                xmldoc.XmlResolver = null;
                xmldoc.Load(xmlFile);

                // Only the first node matching fatherNode receives the new element; if nothing
                // matches, root is null, AppendChild throws, and the catch turns that into false.
                XmlNode root = xmldoc.SelectSingleNode(fatherNode);
                xmlelem = xmldoc.CreateElement(NewNodeName);//创建一个<Node>节点
                // Attributes are set only when HasAttributes is true and htAtt is non-null, while
                // child elements from dicNode are added in both branches. Example: Item with htAtt
                // {id=1} and dicNode {Name=a} appends <Item id="1"><Name>a</Name></Item>.
                if ((htAtt != null) & HasAttributes)
                {
                    SetAttributes(xmlelem, htAtt);
                    #region 赋值
                    if (dicNode != null)
                        SetNodes(xmlelem.Name.ToString(), xmldoc, xmlelem, dicNode);
                    #endregion
                }
                else
                {
                    #region 赋值
                    if (dicNode != null)
                        SetNodes(xmlelem.Name.ToString(), xmldoc, xmlelem, dicNode);
                    #endregion
                }
                root.AppendChild(xmlelem);
                xmldoc.Save(xmlFile);
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 修改子节点
        /// </summary>
        /// <param name="fatherNode">父节点路径</param>
        /// <param name="htAtt">属性</param>
        /// <param name="dicNode">节点</param>
        public bool UpdateNode(string fatherNode, Hashtable htAtt, Dictionary<string, string> dicNode)
        {
            try
            {
                //装载XML文件
                if (IsXmlOccupy()) return false;
                xmldoc = new System.Xml.XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(xmlFile);
                #region revalue

                // Every node matching fatherNode is processed, and UpdateNodes edits that node's
                // direct children, not the matched node itself.
                XmlNodeList nodelist = xmldoc.SelectNodes(fatherNode);
                if (nodelist.Count > 0)
                {
                    for (int i = 0; i < nodelist.Count; i++)
                    {
                        XmlNodeList root = nodelist[i].ChildNodes;
                        UpdateNodes(root, htAtt, dicNode);
                        // The file is saved once per matched node, so N matches mean N writes;
                        // with no match nothing is saved and true is still returned.
                        xmldoc.Save(xmlFile);
                    }
                }
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                return false;
            }
        }

        /// <summary>
        /// 修改子节点,根据父节点获取兄弟节点并修改兄弟节点对应值
        /// </summary>
        /// <param name="fatherNode">父节点路径</param>
        /// <param name="SelectNode">定位节点<Key属性，Value值></param>
        /// <param name="updateNode">修改节点<Key属性，Value值></param>
        public bool UpdateSiblingNode(string fatherNode, Dictionary<string, string> SelectNode, Dictionary<string, string> updateNode)
        {
            try
            {
                //装载XML文件
                xmldoc = new System.Xml.XmlDocument();
                xmldoc.XmlResolver = null;
                // No IsXmlOccupy probe precedes this load, unlike the neighbouring update methods.
                xmldoc.Load(xmlFile);
                //2015-09-25修改,解密
                xmldoc.DocumentElement.InnerXml = DesSecurity.DesDecrypt(xmldoc.DocumentElement.InnerXml, DESKEY);
                #region revalue

                // fatherNode is evaluated on the decrypted children produced just above.
                XmlNodeList nodelist = xmldoc.SelectNodes(fatherNode);
                if (nodelist.Count > 0)
                {
                    for (int i = 0; i < nodelist.Count; i++)
                    {
                        bool isChangeXml = false;  //根据Key值定位需要修改的节点，已经进入子节点集合
                        XmlNodeList root = nodelist[i].ChildNodes;
                        // Children of each matched node are scanned in order: after a child whose
                        // name and text equal any SelectNode pair, every later sibling whose name
                        // is an updateNode key receives that value; the matching child and earlier
                        // siblings stay unchanged, and the flag resets for the next matched node.
                        // Example: <Id>7</Id><Name>a</Name> with SelectNode {Id=7} and updateNode
                        // {Name=b} sets Name to b.
                        foreach (XmlNode subnode in root)
                        {
                            // A non-element child such as text or a comment fails this cast, which
                            // aborts the whole update and returns false before anything is saved.
                            xmlelem = ((System.Xml.XmlElement)subnode);
                            if (!isChangeXml)  //找到KEY值并且Value值相等
                            {
                                #region GetCurrentNode
                                foreach (KeyValuePair<string, string> node in SelectNode)
                                {
                                    if (xmlelem.Name == node.Key.ToString() && xmlelem.InnerText == node.Value)
                                    {
                                        isChangeXml = true;
                                    }
                                }
                                #endregion
                            }
                            else if (isChangeXml) //始终取第一个
                            {
                                #region UpdateCurrentNode
                                foreach (KeyValuePair<string, string> node in updateNode)
                                {
                                    if (xmlelem.Name == node.Key.ToString())
                                    {
                                        xmlelem.InnerText = node.Value;
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    //2015-09-25修改，加密
                    xmldoc.DocumentElement.InnerXml = DesSecurity.DesEncrypt(xmldoc.DocumentElement.InnerXml, DESKEY);
                    // Re-encryption and saving happen only when at least one node matched;
                    // otherwise the file is left untouched and true is returned.
                    xmldoc.Save(xmlFile);
                }
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 将下载状态键更新
        /// </summary>
        /// <param name="fatherNode">父节点路径</param>
        /// <param name="htAtt">属性</param>
        /// <param name="dicNode">节点</param>
        public bool UpdateIsDownNode(string fatherNode, Hashtable htAtt, Dictionary<string, string> dicNode)
        {
            try
            {
                //装载XML文件
                if (IsXmlOccupy()) return false;
                xmldoc = new System.Xml.XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(xmlFile);
                // The root's inner XML is replaced by its decrypted form so the XPath below can
                // see the child elements.
                xmldoc.DocumentElement.InnerXml = DesSecurity.DesDecrypt(xmldoc.DocumentElement.InnerXml, DESKEY); //解密
                XmlNodeList nodelist = xmldoc.SelectNodes(fatherNode);
                if (nodelist.Count > 0)
                {
                    for (int i = 0; i < nodelist.Count; i++)
                    {
                        XmlNodeList root = nodelist[i].ChildNodes;
                        // Same child-level edit as UpdateNode, but on the decrypted content and
                        // followed by a single save after all matches.
                        UpdateNodes(root, htAtt, dicNode);
                    }
                }
                // Unlike UpdateSiblingNode, re-encryption and saving run even when no node
                // matched.
                xmldoc.DocumentElement.InnerXml = DesSecurity.DesEncrypt(xmldoc.DocumentElement.InnerXml, DESKEY); //加密
                xmldoc.Save(xmlFile);
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Removes each node matched by fatherNode from its parent, saving after every removal;
        /// returns true even when nothing matched.
        /// </summary>
        public bool DeleteNodes(string fatherNode)
        {
            try
            {
                //装载XML文件
                if (IsXmlOccupy()) return false;
                xmldoc = new System.Xml.XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(xmlFile);

                XmlNodeList nodelist = xmldoc.SelectNodes(fatherNode);
                if (nodelist.Count > 0)
                {
                    for (int i = 0; i < nodelist.Count; i++)
                    {
                        xmlnode = nodelist[i];//获取<Node>

                        if (xmlnode != null)
                        {
                            xmlnode.ParentNode.RemoveChild(xmlnode);
                            xmldoc.Save(xmlFile);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Returns false both when the node is absent and when the probe or load fails, so callers
        /// cannot tell these cases apart.
        /// </summary>
        public bool IsNodeExist(string fatherNode)
        {
            try
            {
                //装载XML文件
                if (IsXmlOccupy()) return false;
                xmldoc = new System.Xml.XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(xmlFile);

                xmlnode = xmldoc.SelectSingleNode(fatherNode);

                if (xmlnode != null)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the InnerText of the first match, which joins the text of all its descendants;
        /// an empty string stands for an absent node, a busy file and any error alike.
        /// </summary>
        public string GetNode(string fatherNode)
        {
            try
            {
                //装载XML文件
                if (IsXmlOccupy()) return string.Empty;
                xmldoc = new System.Xml.XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(xmlFile);

                xmlnode = xmldoc.SelectSingleNode(fatherNode);
                if (xmlnode != null)
                {
                    return xmlnode.InnerText;
                }
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return string.Empty;
            }
        }

        public DataTable GetDataSetByXmlpath()
        {
            try
            {
                DataSet ds = new DataSet();
                // The file is decoded with Encoding.Default, the system ANSI code page on .NET
                // Framework, rather than through its declared encoding, and no occupancy probe is
                // made.
                using (StreamReader FRData = new StreamReader(xmlFile, Encoding.Default))
                {
                    // ReadXml infers tables from the element structure; only the first inferred
                    // table is returned, or null when none is inferred or reading fails.
                    ds.ReadXml(FRData);
                }
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 根据某路径节点获取下边一组节点元素
        /// </summary>
        public List<Dictionary<string, string>> GetNodes(string fatherNode)
        {
            try
            {
                xmldoc = new System.Xml.XmlDocument();
                xmldoc.XmlResolver = null;

                xmldoc.Load(xmlFile);

                // Each matched node becomes one dictionary mapping its direct children's names to
                // their inner text in document order, with a text child stored under the key
                // #text. Example: <Item><Id>7</Id><Name>a</Name></Item> gives {Id=7, Name=a}. Two
                // children with the same name make Add throw, and the method returns null.
                XmlNodeList nodelist = xmldoc.SelectNodes(fatherNode);

                List<Dictionary<string, string>> returnXmldoc = new List<Dictionary<string, string>>();

                for (int i = 0; i < nodelist.Count; i++)
                {
                    XmlNodeList root = nodelist[i].ChildNodes;
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    for (int j = 0; j < root.Count; j++)
                    {
                        string key = root[j].Name;
                        string value = root[j].InnerText;
                        dic.Add(key, value);
                    }
                    returnXmldoc.Add(dic);
                }
                return returnXmldoc;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Opens the file with _lopen and closes the handle at once; true means the open failed,
        /// which also covers a missing file or folder, not only a file held by another process.
        /// </summary>
        public bool IsXmlOccupy()
        {
            IntPtr vHandle = _lopen(xmlFile, OF_READWRITE | OF_SHARE_DENY_NONE);
            if (vHandle == HFILE_ERROR)  //占用中
            {
                return true;
            }
            else
            {
                CloseHandle(vHandle);
                return false;
            }
        }
        #endregion

        #region 函数实现

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="xe"></param>
        /// <param name="htAttribute"></param>
        private void SetAttributes(XmlElement xe, Hashtable htAttribute)
        {
            // Keys and values go through ToString, so a null value throws; InsertNode catches that
            // and returns false.
            foreach (DictionaryEntry dictionary in htAttribute)
                xe.SetAttribute(dictionary.Key.ToString(), dictionary.Value.ToString());
        }

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="XmlDoc"></param>
        /// <param name="rootXe"></param>
        /// <param name="dicNode"></param>
        private void SetNodes(string rootNode, XmlDocument XmlDoc, XmlElement rootXe, Dictionary<string, string> dicNode)
        {
            try
            {
                foreach (KeyValuePair<string, string> dictionary in dicNode)
                {
                    xmlnode = XmlDoc.SelectSingleNode(rootNode);
                    // Each pair becomes a child element named by the key with the value as text,
                    // appended in the dictionary's enumeration order; an invalid name throws, is
                    // logged here, and InsertNode still appends the element with the children
                    // added so far, saves and returns true.
                    XmlElement xesub1 = XmlDoc.CreateElement(dictionary.Key.ToString());
                    xesub1.InnerText = dictionary.Value.ToString();
                    rootXe.AppendChild(xesub1);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void UpdateNodes(XmlNodeList root, Hashtable htAtt, Dictionary<string, string> dicNode)
        {
            try
            {
                // For each child, existing attributes named by htAtt keys get new values (absent
                // ones are not added), and a child whose own name is a dicNode key gets that value
                // as its text. Example: <State flag="0">n</State> with htAtt {flag=1} and dicNode
                // {State=y} becomes <State flag="1">y</State>.
                foreach (XmlNode subnode in root)
                {
                    xmlelem = ((System.Xml.XmlElement)subnode);
                    if (xmlelem.HasAttributes)
                    {
                        #region Attribute
                        foreach (DictionaryEntry dictionary in htAtt)
                        {
                            if (xmlelem.HasAttribute(dictionary.Key.ToString()))
                            {
                                xmlelem.SetAttribute(dictionary.Key.ToString(), dictionary.Value.ToString());
                            }
                        }
                        #endregion
                    }
                    try
                    {
                        #region Node
                        foreach (KeyValuePair<string, string> dictionary in dicNode)
                        {
                            if (xmlelem.Name == dictionary.Key.ToString())
                            {
                                xmlelem.InnerText = dictionary.Value.ToString();
                            }
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a non-element child failing the cast or a null dictionary,
                // stops the rest of this child list and is only logged; the caller still saves and
                // returns true.
                logger.Error(ex);
            }
        }

        #endregion
    }
}
