using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;


namespace LibX.Xml
{
    /// <summary>
    /// Static helpers that locate elements by a path of element names: the first name matches the
    /// document root, each later name matches children of every element matched so far, so one path
    /// can match many elements.
    /// </summary>
    public class XLinq
    {
        /// <summary>
        /// Get single value by node XElement
        /// </summary>
        public static string GetValueInNode(XElement node)
        {
            return node.Value;
        }

        /// <summary>
        /// Get single value by nodes string[] (single value) from xml file (string)
        /// </summary>
        public static string GetValueInNode(string[] nodes, string file)
        {
            // Starts empty so that a path matching nothing ends in the null return below.
            string strVal = "";
            IEnumerable<XElement> eleСment = null;

            XDocument words = XDocument.Load(file);
            foreach (string str in nodes)
            {
                // The null check marks the first step; an empty path leaves this null and the
                // later foreach throws NullReferenceException.
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            // Every match overwrites the result, so with several matches the value of the last one
            // in document order is returned.
            foreach (XElement el in eleСment)
                strVal = el.Value;

            // An element whose text is empty is reported the same as no match at all: both give
            // null, never "".
            if (strVal != "")
                return strVal;
            else
                return null;
        }

        /// <summary>
        /// Get single value by nodes string[] (single value) from actual file (XDocument)
        /// </summary>
        public static string GetValueInNode(string[] nodes, XDocument file)
        {
            string strVal = "";
            IEnumerable<XElement> eleСment = null;

            XDocument words = file;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                strVal = el.Value;

            if (strVal != "")
                return strVal;
            else
                return null;
        }

        /// <summary>
        /// Get single value by nodes list<string> (single value) from xml file (string)
        /// </summary>
        public static string GetValueInNode(List<string> nodes, string file)
        {
            string strVal = "";
            IEnumerable<XElement> eleСment = null;

            XDocument words = XDocument.Load(file);
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                strVal = el.Value;

            if (strVal != "")
                return strVal;
            else
                return null;
        }

        /// <summary>
        /// Get single value by nodes list<string> (single value) from actual file (XDocument)
        /// </summary>
        public static string GetValueInNode(List<string> nodes, XDocument file)
        {
            string strVal = "";
            IEnumerable<XElement> eleСment = null;

            XDocument words = file;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                strVal = el.Value;

            if (strVal != "")
                return strVal;
            else
                return null;
        }

        /// <summary>
        /// Get single value by node XElement and name attribute
        /// </summary>
        public static string GetValueInAttribute(XElement node, string attribute)
        {
            // Attribute returns null for a missing attribute, so this guard turns a missing
            // attribute into a null result instead of an exception.
            if (node.Attribute(attribute) != null)
                return node.Attribute(attribute).Value;
            else
                return null;
        }

        /// <summary>
        /// Get single value in attribute by nodes string[] and name attribute with xml file (string)
        /// </summary>
        public static string GetValueInAttribute(string[] nodes, string attribute, string file)
        {
            string strVal = "";
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            // An element on the path that lacks the attribute gives null, as the XElement overload
            // does.
            foreach (XElement el in eleСment)
                strVal = el.Attribute(attribute)?.Value;

            // An attribute whose value is empty comes back as null, just as when no element
            // matches.
            if (strVal != "")
                return strVal;
            else
                return null;
        }

        /// <summary>
        /// Get single value in attribute by nodes string[] and name attribute with actual xml file (XDocument)
        /// </summary>
        public static string GetValueInAttribute(string[] nodes, string attribute, XDocument file)
        {
            string strVal = "";
            XDocument words = file;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                strVal = el.Attribute(attribute)?.Value;

            if (strVal != "")
                return strVal;
            else
                return null;
        }

        /// <summary>
        /// Get single value in attribute by nodes list<string> and name attribute with xml file (string)
        /// </summary>
        public static string GetValueInAttribute(List<string> nodes, string attribute, string file)
        {
            string strVal = "";
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                strVal = el.Attribute(attribute)?.Value;

            if (strVal != "")
                return strVal;
            else
                return null;
        }

        /// <summary>
        /// Get single value in attribute by nodes list<string> and name attribute with actual xml file (XDocument)
        /// </summary>
        public static string GetValueInAttribute(List<string> nodes, string attribute, XDocument file)
        {
            string strVal = "";
            XDocument words = file;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                strVal = el.Attribute(attribute)?.Value;

            if (strVal != "")
                return strVal;
            else
                return null;
        }

        /// <summary>
        /// Get all nodes by string[] with xml file (string)
        /// </summary>
        public static List<XElement> GetNodes(string[] nodes, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            // ToList runs the lazy query once here, so the caller gets a fixed list; with an empty
            // path eleСment is still null and this throws.
            return eleСment.ToList();
        }

        /// <summary>
        /// Get all nodes by string[] with actual xml file (XDocument)
        /// </summary>
        public static List<XElement> GetNodes(string[] nodes, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            return eleСment.ToList();
        }

        /// <summary>
        /// Get all nodes by string[] with xml file (string)
        /// </summary>
        public static List<string> GetNodesName(string[] nodes, string file)
        {
            List<string> names = new List<string>();
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;

            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            // Only child elements are named; text and comments beside them are skipped.
            foreach (XElement el in eleСment.Elements())
                names.Add(el.Name.ToString());

            // names is created above and never set to null, so the list is always returned, empty
            // when nothing matches.
            if (names != null)
                return names;
            else
                return null;
        }

        /// <summary>
        /// Get all nodes by string[] with actual xml file (XDocument)
        /// </summary>
        public static List<string> GetNodesName(string[] nodes, XDocument xmlFile)
        {
            List<string> names = new List<string>();
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;

            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment.Elements())
                names.Add(el.Name.ToString());

            if (names != null)
                return names;
            else
                return null;
        }

        /// <summary>
        /// Get all nodes by List<string> with xml file (string)
        /// </summary>
        public static List<string> GetNodesName(List<string> nodes, string file)
        {

            List<string> names = new List<string>();
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;

            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment.Elements())
                names.Add(el.Name.ToString());

            if (names != null)
                return names;
            else
                return null;
        }

        /// <summary>
        /// Get all nodes by List<string> with actual xml file (XDocument)
        /// </summary>
        public static List<string> GetNodesName(List<string> nodes, XDocument xmlFile)
        {
            List<string> names = new List<string>();
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;

            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment.Elements())
                names.Add(el.Name.ToString());

            if (names != null)
                return names;
            else
                return null;
        }

        /// <summary>
        /// Set single value by node XElement
        /// </summary>
        public static XElement SetValueInNode(string value, XElement node)
        {
            // SetValue replaces all content of the node with the value, so any child elements are
            // dropped.
            node.SetValue(value);
            return node;
        }

        /// <summary>
        /// Set single value by nodes string[] with xml file (string)
        /// </summary>
        public static void SetValueInNode(string[] nodes, string value, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            // Every element matched by the path gets the value, not only the first.
            foreach (XElement el in eleСment)
            {
                // Setting the value replaces the whole content, so child elements of a matched
                // element are removed.
                el.SetValue(value);
            }
            // The document is saved back to the same path even when nothing matched, which
            // rewrites the file with the formatting of LINQ to XML.
            words.Save(file);
        }

        /// <summary>
        /// Set single value by nodes string[] with actual xml file (XDocument)
        /// </summary>
        public static XDocument SetValueInNode(string[] nodes, string value, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                el.SetValue(value);
            }
            // The same document instance passed in is changed in place and returned; the caller
            // does not get a copy.
            return xmlFile;
        }

        /// <summary>
        /// Set single value by nodes List<string> with xml file (string)
        /// </summary>
        public static void SetValueInNode(List<string> nodes, string value, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                el.SetValue(value);
            }
            words.Save(file);
        }

        /// <summary>
        /// Set single value by nodes List<string> with actual xml file (XDocument)
        /// </summary>
        public static XDocument SetValueInNode(List<string> nodes, string value, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                el.SetValue(value);
            }
            return xmlFile;
        }

        /// <summary>
        /// Set single value in node XElement as attribute
        /// </summary>
        public static XElement SetValueInAttribute(string attribute, string value, XElement node)
        {
            // A missing attribute is left missing; this overload never adds one.
            if (node.Attribute(attribute) != null)
                node.Attribute(attribute).SetValue(value);
            return node;

        }

        /// <summary>
        /// Set single value in nodes string[] as attribute with xml file (string)
        /// </summary>
        public static void SetValueInAttribute(string[] nodes, string attribute, string value, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            // As in the XElement overload, a matched element without the attribute is left without
            // it.
            foreach (XElement el in eleСment)
                el.Attribute(attribute)?.SetValue(value);
            // Saving happens only after every matched element was updated.
            words.Save(file);
        }

        /// <summary>
        /// Set single value in nodes string[] as attribute with actual xml file (XDocument)
        /// </summary>
        public static XDocument SetValueInAttribute(string[] nodes, string attribute, string value, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                el.Attribute(attribute)?.SetValue(value);
            return xmlFile;
        }

        /// <summary>
        /// Set single value in nodes List<string> as attribute with xml file (string)
        /// </summary>
        public static void SetValueInAttribute(List<string> nodes, string attribute, string value, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                el.Attribute(attribute)?.SetValue(value);
            words.Save(file);
        }

        /// <summary>
        /// Set single value in nodes List<string> as attribute with actual xml file (XDocument)
        /// </summary>
        public static XDocument SetValueInAttribute(List<string> nodes, string attribute, string value, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
                el.Attribute(attribute)?.SetValue(value);
            return xmlFile;
        }

        /// <summary>
        /// Remove single node by string[] with xml file (string)
        /// </summary>
        public static void RemoveNode(string[] nodes, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            // Only the first match is removed; the break also stops the loop right after Remove,
            // before the lazy query moves on from a node already detached.
            foreach (XElement el in eleСment)
            {
                el.Remove();
                break;
            }
            // The file is written back even if the path matched nothing.
            words.Save(file);
        }

        /// <summary>
        /// Remove single node by string[] with actual xml file (XDocument)
        /// </summary>
        public static XDocument RemoveNode(string[] nodes, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                el.Remove();
                break;
            }
            return xmlFile;
        }

        /// <summary>
        /// Remove single node by List<string> with xml file (string)
        /// </summary>
        public static void RemoveNode(List<string> nodes, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                el.Remove();
                break;
            }
            words.Save(file);
        }

        /// <summary>
        /// Remove single node by List<string> with actual xml file (XDocument)
        /// </summary>
        public static XDocument RemoveNode(List<string> nodes, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                el.Remove();
                break;
            }
            return xmlFile;
        }

        /// <summary>
        /// Remove single node by string[] and index with xml file (string)
        /// </summary>
        public static void RemoveNode(string[] nodes, int index, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            // Index counts matches from 0 in document order across all parents; e.g. with paths
            // matching a/b under two parents holding 2 and 3 b elements, index 3 is the second b
            // of the second parent.
            int n = 0;
            foreach (XElement el in eleСment)
            {
                // A negative index or one at or past the number of matches removes nothing and
                // raises no error.
                if (n == index)
                {
                    el.Remove();
                    // Leaving the loop right after Remove keeps the lazy enumeration from
                    // continuing past a detached element.
                    break;
                }
                n++;
            }
            words.Save(file);
        }

        /// <summary>
        /// Remove single node by string[] and index with actual xml file (XDocument)
        /// </summary>
        public static XDocument RemoveNode(string[] nodes, int index, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            int n = 0;
            foreach (XElement el in eleСment)
            {
                if (n == index)
                {
                    el.Remove();
                    break;
                }
                n++;
            }
            return xmlFile;
        }

        /// <summary>
        /// Remove single node by List<string> and index with xml file (string)
        /// </summary>
        public static void RemoveNode(List<string> nodes, int index, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            int n = 0;
            foreach (XElement el in eleСment)
            {
                if (n == index)
                {
                    el.Remove();
                    break;
                }
                n++;
            }
            words.Save(file);
        }

        /// <summary>
        /// Remove single node by List<string> and index with actual xml file (XDocument)
        /// </summary>
        public static XDocument RemoveNode(List<string> nodes, int index, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            int n = 0;
            foreach (XElement el in eleСment)
            {
                if (n == index)
                {
                    el.Remove();
                    break;
                }
                n++;
            }
            return xmlFile;
        }

        /// <summary>
        /// Remove single node with value by string[] and value with xml file (string)
        /// </summary>
        public static void RemoveNodeWithValue(string[] nodes, string value, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                // The comparison is ordinal and exact on the full text content, including the text
                // of descendants, so surrounding whitespace makes it miss.
                if (el.Value == value)
                {
                    el.Remove();
                    // Only the first element whose value matches is removed; later duplicates
                    // stay.
                    break;
                }
            }
            words.Save(file);
        }

        /// <summary>
        /// Remove single node with value by string[] and value with actual xml file (XDocument)
        /// </summary>
        public static XDocument RemoveNodeWithValue(string[] nodes, string value, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                if (el.Value == value)
                {
                    el.Remove();
                    break;
                }
            }
            return xmlFile;
        }

        /// <summary>
        /// Remove single node with value by List<string> and value with xml file (string)
        /// </summary>
        public static void RemoveNodeWithValue(List<string> nodes, string value, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                if (el.Value == value)
                {
                    el.Remove();
                    break;
                }
            }
            words.Save(file);
        }

        /// <summary>
        /// Remove single node with value by List<string> and value with actual xml file (XDocument)
        /// </summary>
        public static XDocument RemoveNodeWithValue(List<string> nodes, string value, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                if (el.Value == value)
                {
                    el.Remove();
                    break;
                }
            }
            return xmlFile;
        }

        /// <summary>
        /// Remove single node with value in attribute by string[] and value with xml file (string)
        /// </summary>
        public static void RemoveNodeWithAttribute(string[] nodes, string attribute, string value, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                // A matched element lacking the attribute is passed over.
                if (el.Attribute(attribute)?.Value == value)
                {
                    el.Remove();
                    // Only the first element whose attribute has the value is removed; later
                    // duplicates stay.
                    break;
                }
            }
            words.Save(file);
        }

        /// <summary>
        /// Remove single node with value in attribute by string[] and value with actual xml file (XDocument)
        /// </summary>
        public static XDocument RemoveNodeWithAttribute(string[] nodes, string attribute, string value, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                if (el.Attribute(attribute)?.Value == value)
                {
                    el.Remove();
                    break;
                }
            }
            return xmlFile;
        }

        /// <summary>
        /// Remove single node with value in attribute by List<string> and value with xml file (string)
        /// </summary>
        public static void RemoveNodeWithAttribute(List<string> nodes, string attribute, string value, string file)
        {
            XDocument words = XDocument.Load(file);
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                if (el.Attribute(attribute)?.Value == value)
                {
                    el.Remove();
                    break;
                }
            }
            words.Save(file);
        }

        /// <summary>
        /// Remove single node with value in attribute by List<string> and value with xml file (XDocument)
        /// </summary>
        public static XDocument RemoveNodeWithAttribute(List<string> nodes, string attribute, string value, XDocument xmlFile)
        {
            XDocument words = xmlFile;
            IEnumerable<XElement> eleСment = null;
            foreach (string str in nodes)
            {
                if (eleСment == null)
                    eleСment = words.Elements(str);
                else
                    eleСment = eleСment.Elements(str);
            }
            foreach (XElement el in eleСment)
            {
                if (el.Attribute(attribute)?.Value == value)
                {
                    el.Remove();
                    break;
                }
            }
            return xmlFile;
        }
    }
}
