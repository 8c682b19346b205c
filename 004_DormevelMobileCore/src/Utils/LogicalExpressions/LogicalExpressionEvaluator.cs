/*
 * Evaluates an XML rule tree to a string result. The caller first reads ImportedQuantities, fills
 * in a value for every listed name in the returned dictionary, and then calls GetResult. GetResult
 * resolves every CalculatedQuantity node in repeated passes, each pass using the imported values
 * plus the ones already found, until two passes in a row add nothing. It then walks the root's if
 * and return children in order. Conditions are built from and, or, not, gt, lt and eq nodes, and
 * calculated values from plus, minus, multiply, divide and divreminder nodes whose operands come
 * from first and second attributes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Dormevel.Mobile.Core.Utils.LogicalExpressions
{
    public sealed class LogicalExpressionEvaluator
    {
        /// <summary>
        /// XmlNode.Clone copies the whole subtree, so edits to the caller's document after
        /// construction do not change the evaluation.
        /// </summary>
        readonly XmlNode _LogicalExpression;
        /// <summary>
        /// Backing store handed out by ImportedQuantities and copied by GetResult. The caller
        /// writes values directly into this instance.
        /// </summary>
        readonly Dictionary<string, int?> _ImportedQuantites = new Dictionary<string, int?>();

        #region Constructor

        public LogicalExpressionEvaluator(XmlNode ndLogicalExpression)
        {
            _LogicalExpression = (XmlNode)ndLogicalExpression.Clone();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Dictionary of ImportedQuantity fields from xml.
        /// </summary>
        public Dictionary<string, int?> ImportedQuantities
        {
            // Each read clears the dictionary and rebuilds it with every distinct ImportedQuantity
            // name found anywhere below the root, all set to null. Values filled in before a later
            // read are therefore lost, so fill them after the last read. A node without a name
            // attribute throws NullReferenceException.
            get
            {
                // list of ImportedQuantity fields.
                _ImportedQuantites.Clear();
                var importedQties = Find(_LogicalExpression, "ImportedQuantity").Select(nd => nd.Attributes["name"].Value).Distinct().ToList();
                importedQties.ForEach(str => _ImportedQuantites.Add(str, null));

                return _ImportedQuantites;
            }
        }

        #endregion

        #region Methods

        public string GetResult()
        {
            // Works on a snapshot of the caller's values. Any name still null makes the call
            // throw.
            var _ImportedQuantitesLocal = new Dictionary<string, int?>(_ImportedQuantites);
            if (_ImportedQuantitesLocal.Any(kv => !kv.Value.HasValue))
                throw new System.Exception("Not all ImportedQuantity entries defined. Fill all values from ImportedQuantities property before calling GetResult() method.");

            Dictionary<string, int?> calcQuantities = new Dictionary<string, int?>();
            var nodes = Find(_LogicalExpression, "CalculatedQuantity");

            // i counts consecutive passes that resolved nothing, and any progress resets it, so
            // the loop stops after two idle passes. A quantity whose operand is defined later
            // resolves in a following pass. For example, with A = plus(B,1) and B = plus(x,2),
            // pass one finds only B, pass two finds A, and two idle passes end the loop.
            int i = 0;
            while (i < 2)
            {
                bool OneIsCalculated = false;
                foreach (XmlNode nd in nodes)
                {
                    string quantityName = nd.Attributes["name"].Value;
                    if (!calcQuantities.ContainsKey(quantityName))
                    {
                        // Operands are looked up in the union of imported and already calculated
                        // values. A null result means an operand is not known yet, so the node is
                        // retried in the next pass. A CalculatedQuantity that shares its name with
                        // an imported one takes the imported value, and Union merges the equal
                        // pair.
                        int? calcQty = CalculatedQuantityNode(nd, _ImportedQuantitesLocal.Union(calcQuantities).ToDictionary((kv) => kv.Key, (kv) => kv.Value));
                        if (calcQty.HasValue)
                        {
                            calcQuantities.Add(quantityName, calcQty);
                            OneIsCalculated = true;
                        }
                    }
                }

                if (OneIsCalculated)
                {
                    i = 0;
                }
                else
                {
                    i++;
                }
            }

            // A node that never resolves leaves the count short, and so does a second
            // CalculatedQuantity reusing a taken name, because ContainsKey skips it. Either case
            // raises this exception.
            if (calcQuantities.Count != nodes.Count)
                throw new System.Exception("Not all CalculatedQuantity fields could be calculated. Check configuration.");

            return GetResult(_LogicalExpression, _ImportedQuantitesLocal.Union(calcQuantities).ToDictionary((kv) => kv.Key, (kv) => kv.Value));
        }

        #region Helper Methods

        /// <summary>
        /// Scans the children in document order. An if whose chosen branch yields a string returns
        /// that string; otherwise scanning continues. The first return node ends the scan with its
        /// text. Other names, such as CalculatedQuantity, are passed over. Returns null when
        /// nothing produces a result.
        /// </summary>
        string GetResult(XmlNode nd, Dictionary<string, int?> quantites)
        {
            foreach (XmlNode n in nd.ChildNodes)
            {
                switch (n.Name.Trim().ToLower())
                {
                    case "if":
                        {
                            string result = IfNode(n, quantites);
                            if (result != null)
                            {
                                return result;
                            }
                        }
                        break;
                    case "return":
                        {
                            return ReturnNode(n, quantites);
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every descendant with the given name, excluding the node itself, in depth-first
        /// document order, comparing trimmed lower-cased names.
        /// </summary>
        List<XmlNode> Find(XmlNode nd, string nodeName)
        {
            var nodes = new List<XmlNode>();
            if (nd != null)
            {
                nodeName = nodeName.Trim().ToLower();
                foreach (XmlNode n in nd.ChildNodes)
                {
                    if (n.Name.Trim().ToLower() == nodeName)
                    {
                        nodes.Add(n);
                    }
                    nodes.AddRange(Find(n, nodeName));
                }
            }
            return nodes;
        }

        /// <summary>
        /// An entry already present under the node's name wins over recomputing it. Otherwise the
        /// single child must be an arithmetic node. GetInt gives null for an unknown element name,
        /// so such a quantity never resolves.
        /// </summary>
        int? CalculatedQuantityNode(XmlNode nd, Dictionary<string, int?> calcQties)
        {
            if (nd == null)
                return null;

            string quantityName = nd.Attributes["name"].Value;
            if (calcQties.ContainsKey(quantityName))
                return calcQties[quantityName];
            
            if (nd.ChildNodes.Count != 1)
            {
                throw new System.Exception(string.Format("Node '{0}' must have only one child node", nd.OuterXml));
            }

            return GetInt(nd.FirstChild, calcQties);
        }

        /// <summary>
        /// Returns the first direct child whose trimmed, case-insensitive name matches, or null
        /// when there is none.
        /// </summary>
        XmlNode GetChildNode(XmlNode ndParent, string childName)
        {
            if (ndParent == null)
            { return null; }

            childName = (childName ?? "").Trim().ToLower();
            foreach (XmlNode nd in ndParent.ChildNodes)
            {
                if (nd.Name.Trim().ToLower() == childName)
                {
                    return nd;
                }
            }
            return null;
        }

        #endregion

        #region GetStrings

        /// <summary>
        /// The whole inner text, including the text of any nested elements, becomes the result;
        /// quantities are not consulted.
        /// </summary>
        string ReturnNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            return nd.InnerText;
        }
        
        /// <summary>
        /// A missing condition counts as false, so the else branch is taken. A missing chosen
        /// branch yields null, and the caller moves on to the next sibling.
        /// </summary>
        string IfNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            var nodeIf = GetChildNode(nd, "condition");
            if (ConditionNode(nodeIf, quantites))
            {
                return ThenNode(GetChildNode(nd, "then"), quantites);
            }
            else
            {
                return ElseNode(GetChildNode(nd, "else"), quantites);
            }
        }

        #endregion
        #region Booleans

        /// <summary>
        /// The condition must have exactly one child. A child that is not a known boolean node
        /// evaluates to false.
        /// </summary>
        bool ConditionNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return false; }

            IsZeroParamNode(nd, 1);
            return GetBoolean(nd.FirstChild, quantites);
        }

        /// <summary>
        /// Then and else bodies need at least one child and are evaluated like the root, so they
        /// may hold nested if and return nodes.
        /// </summary>
        string ThenNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            IsZeroParamNode(nd, -1);
            return GetResult(nd, quantites);
        }

        string ElseNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }
            
            IsZeroParamNode(nd, -1);
            return GetResult(nd, quantites);
        }

        /// <summary>
        /// The at-least-one-child check runs first, so result starts true and the loop stops at the
        /// first false child.
        /// </summary>
        bool AndNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return false; }

            IsZeroParamNode(nd, -1);
            bool result = nd.ChildNodes.Count > 0 ? true : false;

            for (int i = 0; i < nd.ChildNodes.Count && result; i++)
            {
                result = GetBoolean(nd.ChildNodes[i], quantites);
            }

            return result;
        }

        /// <summary>
        /// Stops at the first child that evaluates to true, and gives false when none does.
        /// </summary>
        bool OrNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return false; }

            IsZeroParamNode(nd, -1);
            bool result = false;

            for (int i = 0; i < nd.ChildNodes.Count && !result; i++)
            {
                result = GetBoolean(nd.ChildNodes[i], quantites);
            }

            return result;
        }

        bool NotNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return false; }

            IsZeroParamNode(nd, 1);
            return !GetBoolean(nd.FirstChild, quantites);
        }

        /// <summary>
        /// Unlike arithmetic nodes, comparisons throw when an operand cannot be resolved, since
        /// they run only after all calculated quantities are known. For example, first="x" and
        /// second="10" with x = 12 gives true.
        /// </summary>
        bool GtNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return false; }

            IsTwoParamNode(nd);

            int? first, second;
            GetInts(nd.Attributes["first"].Value, nd.Attributes["second"].Value, quantites, out first, out second);

            if (first.HasValue && second.HasValue)
            {
                return first.Value > second.Value ? true : false;
            }
            else
            {
                throw new System.Exception(string.Format("Parsing value of node '{0}' failed.", nd.OuterXml));
            }
        }

        bool LtNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return false; }

            IsTwoParamNode(nd);

            int? first, second;
            GetInts(nd.Attributes["first"].Value, nd.Attributes["second"].Value, quantites, out first, out second);

            if (first.HasValue && second.HasValue)
            {
                return first.Value < second.Value ? true : false;
            }
            else
            {
                throw new System.Exception(string.Format("Parsing value of node '{0}' failed.", nd.OuterXml));
            }
        }

        bool EqNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return false; }

            IsTwoParamNode(nd);

            int? first, second;
            GetInts(nd.Attributes["first"].Value, nd.Attributes["second"].Value, quantites, out first, out second);

            if (first.HasValue && second.HasValue)
            {
                return first.Value == second.Value ? true : false;
            }
            else
            {
                throw new System.Exception(string.Format("Parsing value of node '{0}' failed.", nd.OuterXml));
            }
        }

        #endregion
            #region Numbers

        /// <summary>
        /// Returns null when either operand is unresolved, which lets GetResult retry the enclosing
        /// CalculatedQuantity in a later pass.
        /// </summary>
        int? PlusNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            IsTwoParamNode(nd);

            int? first, second;
            GetInts(nd.Attributes["first"].Value, nd.Attributes["second"].Value, quantites, out first, out second);

            if (first.HasValue && second.HasValue)
            {
                return first.Value + second.Value;
            }
            else
            {
                return null;
            }
        }

        int? MinusNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            IsTwoParamNode(nd);

            int? first, second;
            GetInts(nd.Attributes["first"].Value, nd.Attributes["second"].Value, quantites, out first, out second);

            if (first.HasValue && second.HasValue)
            {
                return first.Value - second.Value;
            }
            else
            {
                return null;
            }
        }

        int? MultiplyNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            IsTwoParamNode(nd);

            int? first, second;
            GetInts(nd.Attributes["first"].Value, nd.Attributes["second"].Value, quantites, out first, out second);

            if (first.HasValue && second.HasValue)
            {
                return first.Value * second.Value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Integer division truncates toward zero: 7 and 2 give 3, and -7 and 2 give -3. A second
        /// value of zero throws DivideByZeroException.
        /// </summary>
        int? DivideNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            IsTwoParamNode(nd);

            int? first, second;
            GetInts(nd.Attributes["first"].Value, nd.Attributes["second"].Value, quantites, out first, out second);

            if (first.HasValue && second.HasValue)
            {
                return first.Value / second.Value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The remainder takes the sign of the first value: 7 and 3 give 1, and -7 and 3 give -1.
        /// </summary>
        int? RemDivNode(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            IsTwoParamNode(nd);

            int? first, second;
            GetInts(nd.Attributes["first"].Value, nd.Attributes["second"].Value, quantites, out first, out second);

            if (first.HasValue && second.HasValue)
            {
                return first.Value % second.Value;
            }
            else
            {
                return null;
            }
        }

        #endregion
            #region Helpers

        /// <summary>
        /// Operand nodes carry their values only in the first and second attributes and must have
        /// no children.
        /// </summary>
        void IsTwoParamNode(XmlNode nd)
        {
            if (nd.ChildNodes.Count > 0)
            {
                throw new System.Exception(string.Format("Node '{0}' must not have child nodes.", nd.OuterXml));
            }
            if (nd.Attributes["first"] == null || nd.Attributes["second"] == null)
            {
                throw new System.Exception(string.Format("Node '{0}' must have 2 attributes named first and second.", nd.OuterXml));
            }
        }

        /// <summary>
        /// A negative count means at least one child is required; zero or more means exactly that
        /// many. The message adds an s only when the count is above one.
        /// </summary>
        void IsZeroParamNode(XmlNode nd, int subNodeCount)
        {
            //in case nodecount is less than 0(at least 1)
            if (subNodeCount < 0)
            {
                if (nd.ChildNodes.Count < 1)
                {
                    throw new System.Exception(string.Format("Node '{0}' must have at least one child node.", nd.OuterXml));
                }
            }
            else if (nd.ChildNodes.Count != subNodeCount) //in case node count must be specified.(exactly)
            {
                throw new System.Exception(string.Format("Node '{0}' must have exactly {1} child node{2}.", nd.OuterXml, subNodeCount, subNodeCount > 1 ? "s" : ""));
            }
        }

        /// <summary>
        /// Dispatches on the trimmed lower-cased element name. Any other name, including arithmetic
        /// nodes, evaluates to false.
        /// </summary>
        bool GetBoolean(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return false; }

            //get booleans
            switch (nd.Name.Trim().ToLower())
            {
                case "and":
                    return AndNode(nd, quantites);
                case "or":
                    return OrNode(nd, quantites);
                case "not":
                    return NotNode(nd, quantites);
                case "gt":
                    return GtNode(nd, quantites);
                case "lt":
                    return LtNode(nd, quantites);
                case "eq":
                    return EqNode(nd, quantites);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Dispatches arithmetic node names, where divreminder selects the remainder node. Any
        /// other name gives null.
        /// </summary>
        int? GetInt(XmlNode nd, Dictionary<string, int?> quantites)
        {
            if (nd == null)
            { return null; }

            //get Ints
            switch (nd.Name.Trim().ToLower())
            {
                case "plus":
                    return PlusNode(nd, quantites);
                case "minus":
                    return MinusNode(nd, quantites);
                case "multiply":
                    return MultiplyNode(nd, quantites);
                case "divide":
                    return DivideNode(nd, quantites);
                case "divreminder":
                    return RemDivNode(nd, quantites); 
                default:
                    return null;
            }
        }

        /// <summary>
        /// A quantity name is looked up before parsing, so a quantity named like an integer hides
        /// the literal. Names are case-sensitive. A value that is neither a known name nor an
        /// integer yields null, which comparison nodes turn into an exception.
        /// </summary>
        void GetInts(string strFirst, string strSecond, Dictionary<string, int?> quantites, out int? first, out int? second)
        {
            first = null;
            if (quantites.ContainsKey(strFirst))
            {
                first = quantites[strFirst];
            }
            else
            {
                int n = 0;
                if (int.TryParse(strFirst, out n))
                    first = n;
            }

            second = null;
            if (quantites.ContainsKey(strSecond))
            {
                second = quantites[strSecond];
            }
            else
            {
                int n = 0;
                if (int.TryParse(strSecond, out n))
                    second = n;
            }
        }

        #endregion
        #endregion
    }
}
