/*
 * Parse turns text like a=1,"x";b;c=d into a NamedParameterList by running an ExpressionParser
 * limited to the "=" operator and walking the sibling chain under the tree root's first node. Each
 * entry must start with an identifier, may be followed by "=" and comma-separated values, and
 * entries are separated by ";". Any other shape throws a plain Exception. NamedParameterList finds
 * parameters by case-insensitive name and its ToString joins entries with ";".
 */
using TORTALIX.General;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TORTALIX.General
{

    public class NamedParameterListParser
    {
        /// <summary>
        /// Kept between calls; Parse rewrites its operator set each time before using it.
        /// </summary>
        private ExpressionParser _ExpressionParser = new ExpressionParser();

        public NamedParameterListParser()
        {
        }

        public NamedParameterList Parse(string Text)
        {
            // Only "=" is registered, so the parser is not asked to treat any other symbol as an
            // operator.
            _ExpressionParser.Operators.Clear();
            _ExpressionParser.Operators.Add("=");

            NamedParameterList Result = new NamedParameterList();

            ExpressionTree Tree = _ExpressionParser.Parse(Text);
            ExpressionNode Node = Tree.RootNode.FirstNode;

            while(Node != null)
            {
                // Every entry, including the first and each one after a ";", must begin with an
                // identifier.
                if((Node is ExpressionNodeIdentifier) == false)
                {
                    throw new Exception("Invalid parameter list");
                }

                Result.Add(new NamedParameter(((ExpressionNodeIdentifier)Node).Name));

                Node = Node.NextSibling;
                // A name at the very end of the text becomes a parameter with no values, e.g. the
                // b in a=1;b.
                if(Node == null)
                {
                    break;
                }

                // A ";" straight after a name also gives a value-less parameter and moves on to
                // the next entry.
                if(Node is ExpressionNodeDelimiter)
                {
                    if(((ExpressionNodeDelimiter)Node).Value == ";")
                    {
                        Node = Node.NextSibling;
                        continue;
                    }
                    else
                    {
                        throw new Exception("Invalid parameter list");
                    }
                }

                if((Node is ExpressionNodeOperator) == false)
                {
                    throw new Exception("Invalid parameter list");
                }

                if (((ExpressionNodeOperator)Node).Name != "=")
                {
                    throw new Exception("Invalid parameter list");
                }

                Node = Node.NextSibling;

                // Values are appended to the parameter just added; String nodes are typed String,
                // while plain values and identifiers keep the default type, so in c=d the value d
                // is stored as bare text.
                while(Node != null)
                {
                    if (Node is ExpressionNodeString)
                    {
                        Result[Result.Count - 1].Values.Add(new NamedParameterValue(((ExpressionNodeString)Node).Value, NamedParameterDataType.String));
                    }
                    else if (Node is ExpressionNodeValue)
                    {
                        Result[Result.Count - 1].Values.Add(new NamedParameterValue(((ExpressionNodeValue)Node).Value));
                    }
                    else if (Node is ExpressionNodeIdentifier)
                    {
                        Result[Result.Count - 1].Values.Add(new NamedParameterValue(((ExpressionNodeIdentifier)Node).Name));
                    }
                    else
                    {
                        throw new Exception("Invalid parameter list");
                    }

                    Node = Node.NextSibling;
                    // The text may end right after a value, which also ends the outer loop.
                    if(Node == null)
                    {
                        break;
                    }

                    if((Node is ExpressionNodeDelimiter) == false)
                    {
                        throw new Exception("Invalid parameter list");
                    }

                    // ";" closes this parameter's values; the outer loop then expects the next
                    // name, and a trailing ";" leaves Node null so parsing simply stops.
                    if(((ExpressionNodeDelimiter)Node).Value == ";")
                    {
                        Node = Node.NextSibling;
                        break;
                    }

                    // Only "," may separate values of one parameter.
                    if(((ExpressionNodeDelimiter)Node).Value != ",")
                    {
                        throw new Exception("Invalid parameter list");
                    }

                    Node = Node.NextSibling;
                }
            }

            return Result;
        }

        private void ProcessValues(ExpressionNode Node)
        {

        }
    }

    public class NamedParameterList : List<NamedParameter>
    {
        public NamedParameterList()
        {
        }

        /// <summary>
        /// Lookup lowercases both sides, so A and a match; with duplicate names the first match
        /// wins, and a missing name throws, with the lowercased name in the message.
        /// </summary>
        public NamedParameter this[string Name]
        {
            get
            {
                Name = Name.ToLower();

                foreach (NamedParameter NamedParameter in this)
                {
                    if (NamedParameter.Name.ToLower() == Name)
                    {
                        return NamedParameter;
                    }
                }

                throw new Exception("Named parameter \"" + Name + "\" does not exist");
            }
        }

        /// <summary>
        /// Uses the same lowercase matching as the indexer but reports absence as false instead of
        /// throwing.
        /// </summary>
        public bool ParameterExists(string Name)
        {
            Name = Name.ToLower();
            foreach (NamedParameter NamedParameter in this)
            {
                if (NamedParameter.Name.ToLower() == Name)
                {
                    return true;
                }
            }

            return false;
        }

        public override string ToString()
        {
            StringBuilder Result = new StringBuilder();
            foreach (NamedParameter NamedParameter in this)
            {
                Result.Append(NamedParameter.ToString() + ";");
            }

            // Drops the final ";"; an empty list gives an empty string.
            if(Result.Length > 0)
            {
                Result.Length -= 1;
            }

            return Result.ToString();
        }
    }
}
