/*
 * Tests for XMLHelper against a small file holding a plain child, a child prefixed into urn:x and
 * an element with an Id. They cover file and node readers, namespace prefixes, the marker strings
 * returned on misses, raw text scanners, document creation, and nodes or attributes updated back
 * into the file.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace Common.Tests
{
    public class XMLHelperTests
    {
        readonly string dir = Path.GetTempPath() + "CommonXml" + Guid.NewGuid().ToString("N");
        readonly string file;

        public XMLHelperTests()
        {
            Directory.CreateDirectory(dir);
            file = dir + "\\test.xml";
            // Each test gets a fresh file: a has id 1, text A and an empty b; x:c has text C;
            // OrderItemList has Id 7.
            File.WriteAllText(file, "<root xmlns:x=\"urn:x\"><a id=\"1\">A<b/></a><x:c>C</x:c><OrderItemList Id=\"7\"/></root>");
        }

        [Fact]
        public void FileReadersWithAndWithoutAPrefix()
        {
            Assert.Equal("root", XMLHelper.GetRootNodeByFile(file).Name);
            Assert.Equal(1, XMLHelper.GetXmlNodeListByXpath(file, "/root/a").Count);
            Assert.Equal(1, XMLHelper.GetXmlNodeListByXpath(file, "/root/x:c", "x", "urn:x").Count);
            Assert.Equal("C", XMLHelper.GetXmlNodeByXpath(file, "/root/x:c", "x", "urn:x").InnerText);
            Assert.Equal("A", XMLHelper.GetXmlNodeTextByXPath(file, "/root/a"));
            // A missing node gives the marker NULL_Node, and a missing file gives null instead of
            // throwing.
            Assert.Equal("NULL_Node", XMLHelper.GetXmlNodeTextByXPath(file, "/root/none"));
            Assert.Null(XMLHelper.GetXmlNodeByXpath(dir + "\\missing.xml", "/root"));
            Assert.Null(XMLHelper.GetXmlNodeListByXpath(dir + "\\missing.xml", "/root"));
        }

        [Fact]
        public void ReadersUnderANode()
        {
            XmlNode root = XMLHelper.GetRootNodeByFile(file);
            XmlNode a = XMLHelper.GetSonNodeByXpath(root, "a/");
            Assert.Equal("a", a.Name);
            // Matches a and OrderItemList, the two children whose id attribute is lowercase or
            // capitalized.
            Assert.Equal(2, XMLHelper.GetSonNodeListByXpath(root, "*[@id or @Id]").Count);
            Assert.Equal("C", XMLHelper.GetSonStringByXpath(root, "x:c", "x", "urn:x"));
            Assert.Equal("1", XMLHelper.GetSonStringByXpath(root, "a/@id"));
            Assert.Equal("NULL_A", XMLHelper.GetSonStringByXpath(root, "a/@none"));
            // The name pattern takes * wildcards, so *Item* matches OrderItemList.
            Assert.Equal("OrderItemList", XMLHelper.GetChildNodeByName(root, "*Item*").Name);
            Assert.Equal("1", XMLHelper.GetTextChildNodeAttr(root, "a", "id"));
            // Misses have distinct markers: NULL_A for a missing attribute of the node itself,
            // NULL_SA for a missing attribute on a named child.
            Assert.Equal("NULL_SA", XMLHelper.GetTextChildNodeAttr(root, "a", "none"));
            Assert.Equal("1", XMLHelper.GetTextAttrByNameAndNode(a, "id"));
            Assert.Equal("NULL_A", XMLHelper.GetTextAttrByNameAndNode(a, "none"));
            // Inner XML leaves out the element's own tags and outer XML keeps them. The absolute
            // path runs from the root, joined with slashes.
            Assert.Equal("A<b />", XMLHelper.GetXmlStringByNode(a));
            Assert.Equal("<a id=\"1\">A<b /></a>", XMLHelper.GetXmlStringOutByNode(a));
            Assert.Equal("root/a/b", XMLHelper.GetXMLAbsolutePath(a.LastChild));
        }

        [Fact]
        public void GetElementByIdFindsTheIdOrThrows()
        {
            XmlDocument doc = XMLHelper.GetRootNodeByFile(file).OwnerDocument;
            // The comment put before OrderItemList makes the Id search step over a non-element
            // node; an unknown Id throws ArgumentException.
            doc.DocumentElement.InsertBefore(doc.CreateComment("skipped"), doc.DocumentElement.LastChild);
            Assert.Equal("OrderItemList", XMLHelper.GetElementById(doc, "7").Name);
            Assert.Throws<ArgumentException>(() => XMLHelper.GetElementById(doc, "8"));
        }

        [Fact]
        public void ReadNodeTextMarksBreaksAndTabs()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<body><p><r><t>Hello</t><tab/><t>World</t></r></p><p><r><t>B</t></r></p></body>");
            // Each tab becomes /t and each paragraph end becomes /br, giving Hello/tWorld/br and
            // then B/br.
            Assert.Equal("Hello/tWorld/brB/br", XMLHelper.ReadNodeText(doc.DocumentElement));
        }

        [Fact]
        public void RawTextReaders()
        {
            Assert.Equal("xy", XMLHelper.GetLayerTxtByXmlKeys("<w a='1'>x</w><w>y</w>", "w"));
            // Each value after n= runs to the next space or to the end of the text and is followed
            // by a dash, with or without a trailing space.
            Assert.Equal("1-2-", XMLHelper.ReadTextById("n=1 n=2 ", "n="));
            Assert.Equal("1-2-", XMLHelper.ReadTextById("n=1 n=2", "n="));
        }

        [Fact]
        public void CreateXmlDocumentWritesDeclarationAndRoot()
        {
            string made = dir + "\\made.xml";
            Assert.True(XMLHelper.CreateXmlDocument(made, "config", "1.0", "utf-8", null));
            string text = File.ReadAllText(made);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", text);
            Assert.Contains("<config />", text);
        }

        [Fact]
        public void NodesAndAttributesAreAddedOrUpdated()
        {
            XMLHelper.CreateXmlNodeByXPath(file, "/root", "item", "text", "name", "v");
            // The object overload writes 3 and 4 as text, so the XPath below matches them as
            // strings.
            XMLHelper.CreateXmlNodeByXPath(file, "/root", "count", (object)3, "n", 4);
            Assert.Equal("v", XMLHelper.GetXmlNodeTextByXPath(file, "/root/item[text()='text']/@name"));
            Assert.Equal("4", XMLHelper.GetXmlNodeTextByXPath(file, "/root/count[text()='3']/@n"));
            // Names match regardless of case: ITEM updates item's text and NAME updates name,
            // while extra and kind do not exist yet and are added.
            XMLHelper.CreateOrUpdateXmlNodeByXPath(file, "/root", "ITEM", "new");
            XMLHelper.CreateOrUpdateXmlNodeByXPath(file, "/root", "extra", 5);
            XMLHelper.CreateOrUpdateXmlAttributeByXPath(file, "/root/item", "NAME", "w");
            XMLHelper.CreateOrUpdateXmlAttributeByXPath(file, "/root/item", "kind", "k");
            Assert.Equal(1, XMLHelper.GetXmlNodeListByXpath(file, "/root/item[text()='new'][@name='w'][@kind='k']").Count);
            Assert.Equal("5", XMLHelper.GetXmlNodeTextByXPath(file, "/root/extra"));
            XMLHelper helper = new XMLHelper();
            // Returns 1 when the node is found and its text set, and 0 when the path matches
            // nothing.
            Assert.Equal(1, helper.SetNodeTxt(file, "/root/extra", "6"));
            Assert.Equal("6", XMLHelper.GetXmlNodeTextByXPath(file, "/root/extra"));
            Assert.Equal(0, helper.SetNodeTxt(file, "/root/none", "6"));
        }

        [Fact]
        public void ResultMarkersAreMisses()
        {
            // Surrounding spaces do not hide a marker and null counts as a miss; only the OrSpace
            // form treats blank text as a miss.
            Assert.True(XMLHelper.ResultIsNULL(" NULL_Node"));
            Assert.True(XMLHelper.ResultIsNULL(null));
            Assert.False(XMLHelper.ResultIsNULL("  "));
            Assert.True(XMLHelper.ResultIsNULLOrSpace("  "));
            Assert.False(XMLHelper.ResultIsNULLOrSpace("value"));
        }
    }
}
