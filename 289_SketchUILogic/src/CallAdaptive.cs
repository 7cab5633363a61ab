/*
 * Variant of Call that treats arguments of exactly type StdRoof2 or Level differently from all
 * other arguments, both when copying and when saving. Copy clones those two types with
 * CloneKeepIDs so their object IDs survive, and deep-copies every other argument through the base
 * BinaryFormatter round trip. ToXml writes a complex element holding the Base64 method, then one
 * Arg element per argument. Those two types are written as sketch XML through XOutStream, and the
 * rest as Base64 binary. LoadXml reverses this, reading each StdRoof2 or Level into a fresh
 * ObjectsManager container, and it returns a plain Call rather than a CallAdaptive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Sketch.Utils;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.UI.Logic
{
    public class CallAdaptive : Call
    {
        /// <summary>
        /// Element and attribute names shared by ToXml and LoadXml; changing any of them stops
        /// saved XML from loading.
        /// </summary>
        const string ELEMENT_NAME = "complex";
        const string ATTR_VAL = "value";
        const string ATTR_TYP = "type";
        const string ELEM_ARG = "Arg";
        const string ELEM_METHOD = "method";

        public CallAdaptive()
            : base()
        {
        }

        /// <summary>
        /// Uses Copy rather than the base constructor, so StdRoof2 and Level arguments are cloned
        /// with their IDs instead of binary-copied.
        /// </summary>
        public CallAdaptive(MethodBase method, object[] args)
        {
            Copy(method, args);
        }

        public CallAdaptive(CallAdaptive src)
        {
            Copy(src.Info, src.Args);
        }

        /// <summary>
        /// Lets a plain Call be turned into a CallAdaptive, re-copying its arguments by the rules
        /// in Copy.
        /// </summary>
        public CallAdaptive(Call src)
        {
            Copy(src.Info, src.Args);
        }

        /// <summary>
        /// Copies each argument into the same index of a new Args array; a null args leaves Args
        /// null.
        /// </summary>
        private void Copy(MethodBase method, object[] args)
        {
            Info = method;
            if (args == null) return;

            Args = new object[args.Length];
            int ndx = 0;
            foreach (object arg in args)
            {
                object copy = null;
                // Compares exact runtime types, so subclasses of StdRoof2 or Level take the
                // DeepCopy branch.
                if (arg.GetType() != typeof(StdRoof2) && arg.GetType() != typeof(Level))
                {
                    copy = DeepCopy(arg);
                }
                else
                {
                    if (arg is Level)
                    {
                        Level level = (arg as Level);
                        // CloneKeepIDs keeps the object IDs, which a binary deep copy might not
                        // carry over for these sketch objects.
                        copy = level.CloneKeepIDs<Level>();
                    }
                    else if (arg is StdRoof2)
                    {
                        StdRoof2 sroof = (arg as StdRoof2);
                        copy = sroof.CloneKeepIDs<StdRoof2>();
                    }
                }

                Args[ndx] = copy;
                ndx++;
            }
        }

        /// <summary>
        /// Expects Info and Args to be set. Each Arg element follows the parameter order, so
        /// LoadXml rebuilds the array in the same positions.
        /// </summary>
        public override XmlElement ToXml(XmlDocument doc)
        {
            XmlElement elem = doc.CreateElement(ELEMENT_NAME);
            elem.SetAttribute(ATTR_VAL, Info.ToString());

            // store a binary member info so we can call this later w/o a
            // lot of lookups
            XmlElement elemMethod = doc.CreateElement(ELEM_METHOD);
            // The method is kept as serialized binary, so loading needs no lookup by name.
            byte[] methodBytes = Serialize(Info);
            string methodBase64 = Convert.ToBase64String(methodBytes);
            elemMethod.InnerText = methodBase64;
            elem.AppendChild(elemMethod);

            for (int i = 0; i < Args.Length; i++)
            {
                XmlElement elemArg = doc.CreateElement(ELEM_ARG);
                // The type attribute comes from the declared parameter type, not from the
                // argument's runtime type; LoadXml decides how to read each Arg from this value.
                string type = Info.GetParameters()[i].ParameterType.FullName;
                object arg = Args[i];
                // A null argument still produces an Arg element, with no type attribute and no
                // content, so the positions of later arguments are kept.
                if (arg != null)
                {
                    elemArg.SetAttribute(ATTR_TYP, type);
                    // These two types are written as sketch XML into a separate document. Their
                    // inner node is then imported, because an XmlDocument can only take in nodes
                    // from another document through ImportNode.
                    if (arg.GetType() == typeof(StdRoof2) || arg.GetType() == typeof(Level))
                    {
                        SketchXMLDocument resDoc = new SketchXMLDocument();
                        XOutStream xOutStream = new XOutStream(resDoc);
                        Base stdObj = arg as Base;
                        xOutStream.Write(stdObj);
                        SketchXMLElement se = resDoc.DocumentElement as SketchXMLElement;
                        System.Xml.XmlNode innerNode = se.InnerNode;
                        System.Xml.XmlNode res = doc.ImportNode(innerNode, true);
                        elemArg.AppendChild(res);
                    }
                    else
                    {
                        // Every other argument is stored as Base64 binary text.
                        byte[] argBytes = Serialize(arg);
                        string argBase64 = Convert.ToBase64String(argBytes);
                        elemArg.InnerText = argBase64;
                    }
                }

                elem.AppendChild(elemArg);
            }

            return elem;
        }

        /// <summary>
        /// Returns null unless the node is named complex, compared without regard to case.
        /// Arguments are read in document order.
        /// </summary>
        public static Call LoadXml(XmlNode elem)
        {
            if (String.Compare(ELEMENT_NAME, elem.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                XmlNode node = elem.SelectSingleNode(ELEM_METHOD);
                string methodBase64 = node.InnerText;
                byte[] methodBytes = Convert.FromBase64String(methodBase64);
                MethodBase method = Deserialize(methodBytes) as MethodBase;

                List<object> argsList = new List<object>();
                XmlNodeList argsNodes = elem.SelectNodes(ELEM_ARG);
                foreach (XmlNode arg in argsNodes)
                {
                    string type = arg.Attributes[ATTR_TYP].Value;
                    // Type names are compared without regard to case against the full names of the
                    // two specially written types.
                    if (String.Compare("Sketch.Busi.StdRoof2", type, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        // Each StdRoof2 or Level is read into its own new StateVariables and
                        // ObjectsManager, so loaded arguments share no state with each other.
                        StateVariables state = new StateVariables();
                        SketchXMLElement xEle = new SketchXMLElement(arg.FirstChild);
                        // Read into a container of its own: imperial units and a no-op host, as the old reader was given no host.
                        XInStream xInStream = new XInStream(xEle);
                        StdRoof2 stdRoof = xInStream.Read(new ObjectsManager(false, state, new SketchClientNoOp(state)).CreateRealContainer()) as StdRoof2;
                        argsList.Add(stdRoof);

                    }

                    else if (String.Compare("Sketch.Busi.Level", type, StringComparison.InvariantCultureIgnoreCase) ==
                            0)
                    {
                        // Same reading path as StdRoof2, but the result is cast to Level.
                        StateVariables state = new StateVariables();
                        SketchXMLElement xEle = new SketchXMLElement(arg.FirstChild);
                        XInStream xInStream = new XInStream(xEle);
                        Level level = xInStream.Read(new ObjectsManager(false, state, new SketchClientNoOp(state)).CreateRealContainer()) as Level;
                        argsList.Add(level);
                    }

                    else
                    {
                        // Any other type is decoded from the Base64 text written by ToXml.
                        string argBase64 = arg.InnerText;
                        byte[] argBytes = Convert.FromBase64String(argBase64);
                        object argValue = Deserialize(argBytes);
                        argsList.Add(argValue);
                    }
                }

                // The result is a base Call with Host unset, so a later ToXml on it uses the base
                // Bytes format.
                return (new Call
                    {
                        Info = method,
                        Args = argsList.ToArray()
                    });
            }

            return null;
        }
    }
}
