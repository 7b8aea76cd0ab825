/*
 * Reads, queries and rewrites XML through XmlDocument. File-based helpers load a document with
 * XmlResolver cleared and hand it to private XPath routines, while node-based helpers query
 * relative to a node already in hand. Up to four namespace prefix/URI pairs can be passed, with
 * the string "0" meaning a pair is not supplied, and a later pair is only read when the one before
 * it was given. Many lookups report absence with strings beginning "NULL_" instead of throwing,
 * and ResultIsNULL and ResultIsNULLOrSpace test for those markers. SetNodeTxt and the
 * CreateXmlNode/CreateOrUpdate methods each load the file, change one node or attribute and save
 * it back to the same path, so every call is a full read and rewrite.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;

namespace Common
{
    /// <summary>
    /// The class holds no fields, so each call works on its own freshly loaded or passed-in
    /// document and calls do not affect one another.
    /// </summary>
    public class XMLHelper
    {
        /// <summary>
        /// XPath
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        /// <param name="nameShort"></param>
        /// <param name="nameSpace"></param>
        /// <returns></returns>
        static XmlNodeList GetNodeListByXpath(XmlDocument xmlDoc, String xPath,
            String nameShort = "0", String nameSpace = "0", String nameShort2 = "0", String nameSpace2 = "0")
        {
            // Any exception from the query, such as a malformed path or an undeclared prefix, is
            // swallowed and turned into a null result.
            try
            {
                XmlNodeList xmlNodeList;
                // A first prefix of "0" means no namespaces; the path then runs without a manager,
                // so any prefixed step in it throws and the catch returns null.
                if (nameShort != "0")
                {
                    XmlNamespaceManager mgr = new XmlNamespaceManager(xmlDoc.NameTable);
                    mgr.AddNamespace(nameShort, nameSpace);
                    // The second pair is registered only inside this branch, so it is ignored
                    // whenever the first prefix is "0".
                    if (nameShort2 != "0")  mgr.AddNamespace(nameShort2, nameSpace2);
                    xmlNodeList = xmlDoc.SelectNodes(xPath, mgr);
                }
                else
                {
                    xmlNodeList = xmlDoc.SelectNodes(xPath);
                }

                return xmlNodeList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// XPath
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        /// <param name="nameShort"></param>
        /// <param name="nameSpace"></param>
        /// <returns></returns>
        static XmlNode GetNodeByXpath(XmlDocument xmlDoc, String xPath,
            String nameShort = "0", String nameSpace = "0", String nameShort2 = "0", String nameSpace2 = "0", String nameShort3 = "0", String nameSpace3 = "0", String nameShort4 = "0", String nameSpace4 = "0")
        {
            // Same failure rule as the list version: any exception from the query becomes null.
            try
            {
                XmlNode xmlNode;
                if (nameShort != "0")
                {
                    XmlNamespaceManager mgr = new XmlNamespaceManager(xmlDoc.NameTable);
                    mgr.AddNamespace(nameShort, nameSpace);
                    if (nameShort2 != "0")
                    {
                        mgr.AddNamespace(nameShort2, nameSpace2);
                        // Pairs are nested: the third is added only when the second was given, and
                        // the fourth only when the third was, so a gap such as nameShort2 = "0"
                        // drops every later pair.
                        if (nameShort3 != "0")
                        {
                            mgr.AddNamespace(nameShort3, nameSpace3);
                            if (nameShort4 != "0")
                            {
                                mgr.AddNamespace(nameShort4, nameSpace4);
                            }
                        }

                    }
                    xmlNode = xmlDoc.SelectSingleNode(xPath, mgr);
                }
                else
                {
                    xmlNode = xmlDoc.SelectSingleNode(xPath);
                }

                return xmlNode;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取根元素
        /// </summary>
        /// <param name="xmlFile"></param>
        /// <returns></returns>
        public static XmlNode GetRootNodeByFile(string xmlFile)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Clearing the resolver keeps Load from fetching external DTDs or entities referenced
            // by the file.
            xmlDoc.XmlResolver = null;
            // Nothing catches here: a missing or malformed file makes Load throw to the caller.
            xmlDoc.Load(xmlFile);
            XmlNode xmlNode = xmlDoc.DocumentElement;
            return xmlNode;
        }

        /// <summary>
        /// XPath
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="xPath"></param>
        /// <param name="nameShort"></param>
        /// <param name="nameSpace"></param>
        /// <returns></returns>
        public static XmlNodeList GetXmlNodeListByXpath(String xmlFileName, String xPath,
            String nameShort = "0", String nameSpace = "0", String nameShort2 = "0", String nameSpace2 = "0")
        {
            // A missing file gives null; a file that exists but cannot be parsed still throws from
            // Load, because only the query step inside GetNodeListByXpath is caught.
            if (File.Exists(xmlFileName))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFileName);
                return GetNodeListByXpath(xmlDoc, xPath, nameShort, nameSpace, nameShort2, nameSpace2);
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// XPath
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="xPath"></param>
        /// <param name="nameShort"></param>
        /// <param name="nameSpace"></param>
        /// <returns></returns>
        public static XmlNode GetXmlNodeByXpath(String xmlFileName, String xPath,
        String nameShort = "0", String nameSpace = "0", String nameShort2 = "0", String nameSpace2 = "0", String nameShort3 = "0", String nameSpace3 = "0", String nameShort4 = "0", String nameSpace4 = "0")
        {
            // Same contract as GetXmlNodeListByXpath: null for a missing file, exceptions from
            // Load pass through, query failures become null.
            if (File.Exists(xmlFileName))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFileName);
                return GetNodeByXpath(xmlDoc, xPath, nameShort, nameSpace, nameShort2, nameSpace2, nameShort3, nameSpace3, nameShort4, nameSpace4);
            }
            else
            {
                return null;
            }

        }

        public static string GetXmlNodeTextByXPath(String xmlFileName, String xPath,
        String nameShort = "0", String nameSpace = "0", String nameShort2 = "0", String nameSpace2 = "0", String nameShort3 = "0", String nameSpace3 = "0", String nameShort4 = "0", String nameSpace4 = "0"
            )
        {
            XmlNode xmlNode = GetXmlNodeByXpath(xmlFileName,xPath, nameShort, nameSpace, nameShort2, nameSpace2, nameShort3, nameSpace3, nameShort4, nameSpace4);
            // The "NULL_Node" marker covers a missing file, a failed query and a path that matches
            // nothing alike; ResultIsNULL recognises it.
            if (xmlNode == null) return "NULL_Node";
            // InnerText joins the text of all descendants, so <a>x<b>y</b></a> gives "xy".
            return xmlNode.InnerText; 

        }

        /// <summary>
        ///  获取子元素
        ///  与Xpath，区别功能：["结点"]+"/xpath",相当于Xpath的根
        ///  而不是/xpath获得的是结点的第1层子元素
        /// </summary>
        /// <param name="fatherNode"></param>
        /// <param name="xPath"></param>
        /// <param name="nameShort"></param>
        /// <param name="nameSpace"></param>
        /// <param name="nameShort2"></param>
        /// <param name="nameSpace2"></param>
        /// <param name="nameShort3"></param>
        /// <param name="nameSpace3"></param>
        /// <param name="nameShort4"></param>
        /// <param name="nameSpace4"></param>
        /// <returns></returns>
        public static XmlNodeList GetSonNodeListByXpath(XmlNode fatherNode, String xPath,
        String nameShort = "0", String nameSpace = "0", String nameShort2 = "0", String nameSpace2 = "0", String nameShort3 = "0", String nameSpace3 = "0", String nameShort4 = "0", String nameSpace4 = "0")
        {
            if (fatherNode == null) return null;

            XmlDocument xmlDoc = fatherNode.OwnerDocument;
            // A manager is always built, even with no prefixes, because SelectNodes here is always
            // called with one.
            XmlNamespaceManager mgr = new XmlNamespaceManager(xmlDoc.NameTable);
            if (nameShort != "0")
            {
                mgr.AddNamespace(nameShort, nameSpace);
                if (nameShort2 != "0")
                {
                    mgr.AddNamespace(nameShort2, nameSpace2);
                    if (nameShort3 != "0")
                    {
                        mgr.AddNamespace(nameShort3, nameSpace3);
                        if (nameShort4 != "0")
                        {
                            mgr.AddNamespace(nameShort4, nameSpace4);
                        }
                    }
                }
            }
            // The query runs with fatherNode as context, so "b/c" is relative to it, while a path
            // starting with "/" is still evaluated from the document root. Exceptions from a bad
            // path are not caught here.
            XmlNodeList xmlNodeList = fatherNode.SelectNodes(xPath, mgr);


            return xmlNodeList;


        }
        /// <summary>
        /// 获取子元素
        /// 与Xpath，区别功能：["结点"]+"/xpath",相当于Xpath的根
        /// 而不是/xpath获得的是结点的第1层子元素
        /// </summary>
        /// <param name="fatherNode"></param>
        /// <param name="xPath"></param>
        /// <param name="nameShort"></param>
        /// <param name="nameSpace"></param>
        /// <param name="nameShort2"></param>
        /// <param name="nameSpace2"></param>
        /// <param name="nameShort3"></param>
        /// <param name="nameSpace3"></param>
        /// <param name="nameShort4"></param>
        /// <param name="nameSpace4"></param>
        /// <returns></returns>
        public static XmlNode GetSonNodeByXpath(XmlNode fatherNode, String xPath,
            String nameShort = "0", String nameSpace = "0", String nameShort2 = "0", String nameSpace2 = "0", String nameShort3 = "0", String nameSpace3 = "0", String nameShort4 = "0", String nameSpace4 = "0")
        {
            if (fatherNode == null) return null;
            // The path is passed through StringOper.DelRightChar with '/' before use; when that
            // leaves an empty string the father itself is the result, so an empty path acts as
            // "this node".
            String realXpath = StringOper.DelRightChar(xPath, '/');
            if (realXpath == "") return fatherNode;
            // A father that is not an element, such as an attribute or text node, is returned
            // unchanged instead of being queried.
            if (fatherNode.NodeType != XmlNodeType.Element) return fatherNode;

            XmlDocument xmlDoc = fatherNode.OwnerDocument;
            XmlNamespaceManager mgr = new XmlNamespaceManager(xmlDoc.NameTable);
            if (nameShort != "0")
            {
                mgr.AddNamespace(nameShort, nameSpace);
                if (nameShort2 != "0")
                {
                    mgr.AddNamespace(nameShort2, nameSpace2);
                    if (nameShort3 != "0")
                    {
                        mgr.AddNamespace(nameShort3, nameSpace3);
                        if (nameShort4 != "0")
                        {
                            mgr.AddNamespace(nameShort4, nameSpace4);
                        }
                    }
                }
            }
            // Gives the first match in document order, or null when nothing matches; a bad path or
            // undeclared prefix throws to the caller.
            XmlNode xmlNode = fatherNode.SelectSingleNode(realXpath, mgr);



            return xmlNode;


        }

        /// <summary>
        /// Scans only direct children and returns the first whose LocalName or qualified Name
        /// equals sonName; null or non-element fathers give null.
        /// </summary>
        public static XmlNode GetChildNodeByName(XmlNode fatherNode,String sonName)
        {
            if (fatherNode == null) return null;
            if (fatherNode.NodeType != XmlNodeType.Element) return null;
            foreach (XmlNode sonNode in fatherNode.ChildNodes)
            {
                if (sonNode.LocalName == sonName  || sonNode.Name == sonName) { 
                    return sonNode;
                }
                // A name containing '*' is matched as a substring: all stars are removed and the
                // rest is searched for anywhere in LocalName. For children pPr then rPr, "r*"
                // becomes "r", which occurs in "pPr", so pPr is returned. A lone "*" becomes ""
                // and matches the first child of any kind, text included, because IndexOf("") is
                // 0. The exact test runs first for each child, so an earlier wildcard match wins
                // over a later exact match.
                if (sonName.IndexOf('*')>=0)
                {
                    if (sonNode.LocalName.IndexOf(sonName.Replace ("*", ""))>=0)return sonNode;
                }


            }
            return null;
        }

        /// <summary>
        /// Returns only the markup inside the node: for &lt;a x="1"&gt;&lt;b/&gt;&lt;/a&gt; that is
        /// "&lt;b /&gt;", while GetXmlStringOutByNode returns the whole element with its own tag
        /// and attributes.
        /// </summary>
        public static string GetXmlStringByNode(XmlNode xmlNode)
        {
            if (xmlNode == null) return "NULL_Node";
            return xmlNode.InnerXml;
        }

        public static string GetXmlStringOutByNode(XmlNode xmlNode)
        {
            if (xmlNode == null) return "NULL_Node";
            return xmlNode.OuterXml;
        }

        /// <summary>
        ///  
        ///  sonNode xml结点的sonName的子元素，且该结点具有属性sonAttr,为其作为
        /// </summary>
        /// <param name="fatherNode"></param>
        /// <param name="sonName"></param>
        /// <param name="sonAttr"></param>
        /// <returns></returns>
        public static string GetTextChildNodeAttr(XmlNode fatherNode, String sonName, String sonAttr)
        {
            // Markers: "NULL_Father" for a null node, "NULL_N" for a non-element, "NULL_SA" when
            // the matched child lacks the attribute, and a plain null, not a marker, when no child
            // has the name; ResultIsNULL treats both alike.
            if (fatherNode == null) return "NULL_Father";
            if (fatherNode.NodeType != XmlNodeType.Element) return "NULL_N";
            foreach (XmlNode sonNode in fatherNode.ChildNodes)
            {
                // Matches by LocalName only, so a prefix in sonName never matches, and only the
                // first child with that name is examined; a later same-named child carrying the
                // attribute is not reached.
                if (sonNode.LocalName == sonName)
                {
                    XmlAttribute xmlAttribute = sonNode.Attributes[sonAttr];
                    if (xmlAttribute == null) return "NULL_SA";
                    return xmlAttribute.Value;
                }
            }

            return null;
        }

       

        /// <summary>
        /// Reads one attribute of the node itself: "NULL_N" for a null or non-element node,
        /// "NULL_A" when the attribute is absent, otherwise its value, which may be empty.
        /// </summary>
        public static string GetTextAttrByNameAndNode(XmlNode node,string xmlAttributeName)
        {
            if (node == null) return "NULL_N";
            if (node.NodeType != XmlNodeType.Element) return "NULL_N";
            
            XmlAttribute xmlAttribute = node.Attributes[xmlAttributeName];
            if (xmlAttribute == null) return "NULL_A";
            return xmlAttribute.Value;
            
        }

        /// <summary>
        ///  相对与父节点fatherNode的XPath,方法中默认为绝对XPath，在使用时需要注意字符串的首字符是否存在"/"
        /// </summary>
        /// <param name="fatherNode"></param>
        /// <param name="xPath"></param>
        /// <param name="nameShort"></param>
        /// <param name="nameSpace"></param>
        /// <param name="nameShort2"></param>
        /// <param name="nameSpace2"></param>
        /// <param name="nameShort3"></param>
        /// <param name="nameSpace3"></param>
        /// <param name="nameShort4"></param>
        /// <param name="nameSpace4"></param>
        /// <returns></returns>
        public static string GetSonStringByXpath(XmlNode fatherNode, String xPath,
        String nameShort = "0", String nameSpace = "0", String nameShort2 = "0", String nameSpace2 = "0", String nameShort3 = "0", String nameSpace3 = "0", String nameShort4 = "0", String nameSpace4 = "0")
        {
            // Null and non-element fathers give "NULL_N" and "NULL_Father" respectively, the
            // reverse of how GetTextChildNodeAttr uses the same words.
            if (fatherNode == null) return "NULL_N";
            if (fatherNode.NodeType != XmlNodeType.Element) return "NULL_Father";
            // A blank path yields the father's inner markup, without running a query.
            if (xPath.Trim() == "")
            {
                return GetXmlStringByNode(fatherNode);
            }

            // The trimmed path is resolved by GetSonNodeByXpath; if it reduces to empty there, the
            // father itself comes back and its InnerText is returned.
            XmlNode son = GetSonNodeByXpath(fatherNode, xPath.Trim(), nameShort, nameSpace, nameShort2, nameSpace2, nameShort3, nameSpace3, nameShort4, nameSpace4);

            // The result starts as a marker and is refined: a path holding "@" after its first
            // character yields "NULL_A" when nothing matches, so callers can tell a missing
            // attribute from a missing element.
            String result = "NULL_N";
            if (xPath.IndexOf("@") > 0) result = "NULL_A";

            if (son == null) return result;
            // An attribute match yields its value; any other node yields InnerText, the joined
            // text of all its descendants.
            if (son.NodeType == XmlNodeType.Attribute)
            {
                result = son.Value;
            }
            else
            {
                result = son.InnerText;
            }
            return result;
        }
        /// <summary>
        /// Flattens an element's content by walking element children recursively: "t" contributes
        /// its text, "br" and "cr" the characters "/br", "tab" "/t", and "p" its contents followed
        /// by "/br"; other elements are descended into. Non-element children are skipped, so text
        /// sitting directly inside any element other than "t" is dropped. For
        /// &lt;body&gt;&lt;p&gt;&lt;t&gt;Hi&lt;/t&gt;&lt;br/&gt;&lt;/p&gt;&lt;/body&gt; the result
        /// is "Hi/br/br".
        /// </summary>
        public static String ReadNodeText(XmlNode node)
        {
            if (node == null || node.NodeType != XmlNodeType.Element)
                return "";
            StringBuilder sb = new StringBuilder();
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.NodeType != XmlNodeType.Element)
                    continue;
                // Cases are keyed on LocalName, so a prefixed element such as x:t is treated as
                // "t".
                switch (n.LocalName)
                {
                    case "t":   // text
                        // Trailing whitespace is trimmed; when xml:space is "preserve" one space
                        // is added back, so "Hi   " becomes "Hi " and words from adjacent runs
                        // stay apart.
                        sb.Append(n.InnerText.TrimEnd());
                        string space = ((XmlElement)n).GetAttribute("xml:space");
                        if (!string.IsNullOrEmpty(space) && space == "preserve")
                            sb.Append(' ');
                        break;
                    case "cr": // carriage return
                    case "br": // line break
                        sb.Append(@"/br");
                        break;
                    case "tab": // tab character
                        sb.Append(@"/t");
                        break;
                    case "p": // paragraph
                        sb.Append(ReadNodeText(n));
                        sb.Append(@"/br");
                        break;
                    default:
                        sb.Append(ReadNodeText(n));
                        break;
                }
            }
            return sb.ToString();
        }

        // 取得包裹在 XML 标签中的内容
        public static string GetLayerTxtByXmlKeys(string xmlStr, string keys, bool delAttribute = true)
        {

            // Concatenates the text found between each <keys> and </keys> pair, with no separator
            // between pieces.
            string beginSign = "<" + keys + ">";
            string endSign = "</" + keys + ">";

            string att = "";
            string tmpStr = xmlStr;
            StringBuilder textBuilder = new StringBuilder();
            // The loop ends only once tmpStr no longer contains endSign; each pass replaces tmpStr
            // with what StringOper.GetRightStr returns after the end tag.
            while (tmpStr.IndexOf(endSign) >= 0)
            {
                // With delAttribute set, whatever StringOper.GetMidStr returns between "<"+keys
                // and ">" is put back into the begin marker on each pass, so an opening tag
                // carrying attributes can still be located; with it cleared only the bare "<keys>"
                // form is searched for.
                if (delAttribute)
                {
                    att = StringOper.GetMidStr(tmpStr, "<" + keys,">");
                    beginSign = "<" + keys + att + ">";
                }
                tmpStr = StringOper.GetRightStr(tmpStr, beginSign);   // 去掉 左边的部分
                textBuilder.Append( StringOper.GetLeftStr(tmpStr, endSign));  // 取 左边中包裹标签键 的 文本
                tmpStr = StringOper.GetRightStr(tmpStr, endSign);   // 去掉 左边标签键

            } // while

            return textBuilder.ToString();
        }

        // 简易方法:
        // 通过一些节点，读取其后的节点，直到下一个关节点为止。
        public static string ReadTextById(string sourceText, string id, string endStr = " ")
        {
            // For each occurrence of id, appends the text StringOper.GetLeftStr takes before
            // endStr in the remainder; every piece is followed by "-", so two matches x and y give
            // "x-y-" and no match gives "".
            StringBuilder textBuilder = new StringBuilder();
            int idLen = id.Length;
            string theText = "";
            string tmpXMLText = sourceText;
            int pStart = tmpXMLText.IndexOf(id);
            while (pStart >= 0)
            {
                // The remainder restarts just past the id, using idLen, so the piece starts after
                // the id text and the next search begins beyond the current match.
                tmpXMLText = tmpXMLText.Substring(pStart + idLen);
                theText = StringOper.GetLeftStr(tmpXMLText, endStr);
                textBuilder.Append(theText);
                textBuilder.Append ("-");
                // The search then continues in whatever StringOper.GetRightStrDel leaves after
                // endStr.
                tmpXMLText = StringOper.GetRightStrDel(tmpXMLText, endStr);
                pStart = tmpXMLText.IndexOf(id);
            }
            return (textBuilder.ToString());
        }

        /// <summary>
        /// 用XML文档节点的Xpath定位节点，并修改节点的值
        /// </summary>
        /// <param name="xmlFileName">XML文件名(包含路径)</param>
        /// <param name="xmlPath">路径</param>
        /// <param name="nodeValue">要修改后的值</param>
        /// <returns>成功执行返回1，异常返回0</returns>
        public int SetNodeTxt(string xmlFileName, string xmlPath, string nodeValue)
        {

            // Loads the file, sets InnerText of the first node matching xmlPath and saves to the
            // same path; setting InnerText replaces all of that node's children with one text
            // node.
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;

            // Every failure, whether a missing file, a parse error, a path matching nothing (the
            // null node then throws on assignment) or a save error, ends in the catch and returns
            // 0, so 1 means the file was rewritten.
            try
            {
                //加载xml文件路径
                xmldoc.Load(xmlFileName);

                //定位节点路径
                XmlNode xn1 = xmldoc.SelectSingleNode(xmlPath);

                //设置节点值
                xn1.InnerText = nodeValue;

                //保存xml
                xmldoc.Save(xmlFileName);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        //得到XML元素的绝对路径
        private static string getXMLAbsolutePath(XmlNode e)
        {
            // Recurses to the top, joining names with "/": each node below the top contributes its
            // qualified Name, the topmost its LocalName. For element b under root a, the chain b,
            // a, document gives "#document/a/b".
            if (e.ParentNode != null)
            {
                return getXMLAbsolutePath(e.ParentNode) + "/" + e.Name;
            }
            return e.LocalName;
        }

        /// <summary>
        /// 得到XML元素的绝对路径
        /// </summary>
        /// <param name="xmlNode">XMLNode</param>
        /// <returns>返回绝对路径</returns>
        public static string GetXMLAbsolutePath(XmlNode xmlNode)
        {
            // A null node gives "noPath", which has no NULL_ prefix, so ResultIsNULL does not flag
            // it.
            if (xmlNode == null) return "noPath";
            string absolutePath = getXMLAbsolutePath(xmlNode);
            // Stripping "#document/" turns "#document/a/b" into "a/b", with no leading slash; a
            // node whose ParentNode is null, such as an attribute, yields just its LocalName.
            absolutePath = absolutePath.Replace("#document/", "");
            return absolutePath;
        }

        /// <summary>
        /// Returns the element with the specified unique id.
        /// id is the unique identifier label for the xml element.
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static XmlElement GetElementById(XmlDocument xmlDocument,string id)
        {
            // Only the element children of the root element are searched; comments and text
            // among them are skipped.
            foreach (XmlElement element in xmlDocument.DocumentElement.SelectNodes("*"))
            {
                // The attribute name "Id" is matched case-sensitively, so "id" or "ID" attributes
                // are ignored; the first element with the value wins, and when none matches an
                // ArgumentException is thrown rather than null returned.
                XmlAttribute attr = element.Attributes["Id"];
                if (attr != null && attr.Value == id)
                    return element;
            }
            throw new ArgumentException("xml 文档中无此标识: " + id);
        }

        /// <summary>
        /// True for null or any string that, after trimming, starts with "NULL_", the prefix of
        /// every marker the lookups above return; a genuine value beginning "NULL_" is also
        /// reported as missing.
        /// </summary>
        public static bool ResultIsNULL(String myValue0)
        {
           if (myValue0 == null) return true;
            // 去掉null 和 空格键
            String myValue = myValue0.Trim();
            if (myValue.IndexOf("NULL_") == 0) return true;
            return false;
        }
        /// <summary>
        /// Adds blank and whitespace-only strings to what ResultIsNULL accepts: "  " gives true, "
        /// x " gives false.
        /// </summary>
        public static bool ResultIsNULLOrSpace(String myValue0)
        {
            if (myValue0 == null) return true;
            // 去掉null 和 空格键
            if (ResultIsNULL(myValue0)) return true;
            String myValue = myValue0.Trim();
            if (myValue == "") return true;
            return false;
        }

        /// <summary>
        /// 创建xml文件
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="rootNodeName"></param>
        /// <param name="version"></param>
        /// <param name="encoding"></param>
        /// <param name="standalone"></param>
        /// <returns></returns>
        public static bool CreateXmlDocument(string xmlFileName, string rootNodeName,
                                string version, string encoding, string standalone)
        {
            // Builds a new document holding a declaration and one empty root element and saves it,
            // replacing any existing file at that path; failures are rethrown, so the method
            // returns true or throws.
            bool result = false;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration(version, encoding, standalone);
                XmlNode rootNode = xmlDoc.CreateElement(rootNodeName);
                // The declaration is appended before the root because a declaration has to be the
                // document's first node.
                xmlDoc.AppendChild(xmldecl);
                xmlDoc.AppendChild(rootNode);
                xmlDoc.Save(xmlFileName);
                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 通过XPath创建XML节点
        /// </summary>
        /// <param name="xmlFileName">XML文件名(包含路径)</param>
        /// <param name="xpath">父节点xpath</param>
        /// <param name="xmlNodeName">要创建的节点名字</param>
        /// <param name="xmlAttributeName">要创建的节点属性名，为空时不创建属性</param>
        /// <param name="value">属性的值</param>
        /// <returns></returns>
        public static bool CreateXmlNodeByXPath(string xmlFileName, string xpath, string xmlNodeName,
                        string innerText="",string xmlAttributeName = "", string value = "")
        {
            // Appends a new child under the first node matching xpath; no existing child is
            // replaced, so repeated calls add duplicates.
            bool result = false;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(xmlFileName);
                XmlNode fNode = xmlDoc.SelectSingleNode(xpath);
                // When xpath matches nothing no node is added, yet the file is still saved and
                // true returned.
                if (fNode != null)
                {
                    XmlElement xmlElem = xmlDoc.CreateElement(xmlNodeName);
                    // innerText is parsed as markup via InnerXml, so "<b/>" becomes a child
                    // element and text with a bare "<" or "&" throws an XmlException, which is
                    // rethrown.
                    xmlElem.InnerXml = innerText;
                    // The attribute is added only when both name and value are non-empty; an empty
                    // value drops the attribute entirely.
                    if (!string.IsNullOrEmpty(xmlAttributeName) && !string.IsNullOrEmpty(value))
                    {
                        XmlAttribute xmlAttr = xmlDoc.CreateAttribute(xmlAttributeName);
                        xmlAttr.Value = value;
                        xmlElem.Attributes.Append(xmlAttr);
                    }
                    fNode.AppendChild(xmlElem);
                }
                xmlDoc.Save(xmlFileName);
                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Null arguments become "" and others their ToString(); the call then goes to the string
        /// overload, since the converted values are typed String.
        /// </summary>
        public static bool CreateXmlNodeByXPath(string xmlFileName, string xpath, string xmlNodeName,
                       Object innerText0 = null, string xmlAttributeName = "", Object value0 = null)
        {
            String innerText = "";
            if (innerText0 != null) innerText = innerText0.ToString();
            String value = "";
            if (value0 != null) value = value0.ToString();

            return CreateXmlNodeByXPath(xmlFileName, xpath, xmlNodeName, innerText, xmlAttributeName, value);
        }



        /// <summary>
        /// 通过XPath创建或修改XML节点
        /// </summary>
        /// <param name="xmlFileName">XML文件名(包含路径)</param>
        /// <param name="xpath">父节点xpath</param>
        /// <param name="xmlNodeName">要创建的节点名字</param>
        /// <param name="innerText0">InnerText of xml</param>
        /// <returns></returns>
        public static bool CreateOrUpdateXmlNodeByXPath(string xmlFileName, string xpath, string xmlNodeName,
                        Object innerText0 )
        {

            // innerText0 is converted before the try, so a null argument throws
            // NullReferenceException directly to the caller.
            String innerText = innerText0.ToString();
            bool result = false;
            bool nodeExists = false;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(xmlFileName);
                XmlNode fNode = xmlDoc.SelectSingleNode(xpath);
                if (fNode != null)
                {

                    foreach (XmlNode node in fNode.ChildNodes)
                    {
                        // Child names are compared case-insensitively with ToLower, and only the
                        // first match is updated; its children are replaced through InnerXml, so
                        // innerText is parsed as markup as in CreateXmlNodeByXPath.
                        if (node.Name.ToLower() == xmlNodeName.ToLower())
                        {
                            node.InnerXml = innerText;
                            nodeExists = true;
                            break;
                        }
                    }

                    // With no match a new element is appended under the parent; if xpath matched
                    // nothing at all, the file is still saved and true returned.
                    if (!nodeExists)
                    {
                        XmlElement xmlElem = xmlDoc.CreateElement(xmlNodeName);
                        xmlElem.InnerXml = innerText;
                        fNode.AppendChild(xmlElem);
                    }
                }
                xmlDoc.Save(xmlFileName);
                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }





        /// <summary>
        /// 通过XPath创建或修改XML节点属性
        /// </summary>
        /// <param name="xmlFileName">XML文件名(包含路径)</param>
        /// <param name="xpath">父节点xpath</param>
        /// <param name="xmlAttributeName">要创建的节点名字</param>
        /// <param name="value0">属性值</param>
        /// <returns></returns>
        public static bool CreateOrUpdateXmlAttributeByXPath(string xmlFileName, string xpath,
                        string xmlAttributeName, Object value0)
        {

            // value0 must not be null, since ToString() runs outside the try.
            String value = value0.ToString();
            bool result = false;
            bool nodeExists = false;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(xmlFileName);
                XmlNode fNode = xmlDoc.SelectSingleNode(xpath);
                if (fNode != null)
                {
                    // Attribute names are matched case-insensitively against the qualified Name;
                    // the first match gets the new value, otherwise a new attribute is appended.
                    // Unlike the node method, value is stored as plain text, so markup characters
                    // are escaped on save rather than parsed.
                    foreach (XmlAttribute node in fNode.Attributes)
                    {
                        if (node.Name.ToLower() == xmlAttributeName.ToLower())
                        {
                            node.Value = value;
                            nodeExists = true;
                            break;
                        }
                    }

                    if (!nodeExists)
                    {
                        XmlAttribute xmlAttr = xmlDoc.CreateAttribute(xmlAttributeName);
                        xmlAttr.Value = value;
                        fNode.Attributes.Append(xmlAttr);
                    }
                }
                xmlDoc.Save(xmlFileName);
                result = true;
            }
            catch (Exception ex)
            {
                throw ex;  
            }
            return result;
        }

        /// <summary>
        /// SetNodeTxt is the only instance method, so an object from this constructor is needed
        /// just for that call.
        /// </summary>
        public XMLHelper()
        {
        }
    }

}
