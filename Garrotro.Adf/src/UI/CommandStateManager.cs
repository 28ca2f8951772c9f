/*
 * Works out which commands of a document are enabled or visible for the session user and the
 * current item's state. The constructor reads per-command rules from XML and adds rights taken
 * from the owner's workflow transitions into one table keyed by command name. UpdateCommandState
 * then walks that table and sets Visible, Enabled and HasBlockingRight on the matching commands of
 * a CommandManager. Each command's rules work in one of three modes: rights lists per state
 * checked against the session user, named conditions combined by a boolean expression, or
 * parameter sets checked through the session. Conditions are parsed and their variables looked up
 * when the rules are built, while rights, condition results and parameters are checked on every
 * update.
 */
namespace Garrotro.Adf.UI
{
    using Garrotro.Adf;
    using Garrotro.Adf.CommandBars;
    using Garrotro.Adf.Data;
    using Garrotro.Adf.Security;
    using Garrotro.Adf.Workflow;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// The constructor reads the owner's States and Transitions right away, so both must be ready
    /// before an instance is created.
    /// </summary>
    public class CommandStateManager
    {
        private Document owner;
        /// <summary>
        /// Maps a command name to its CommandAccessRight. Hashtable.Add throws ArgumentException on
        /// a repeated name, so the XML must name each command once; Add below merges into an
        /// existing entry instead.
        /// </summary>
        private Hashtable commandAccessRights;

        internal CommandStateManager(Document owner, XmlNodeList nodes)
        {
            this.owner = owner;
            this.commandAccessRights = new Hashtable();
            // Each node must carry a name attribute, and its enabled and disabled children become
            // the rules. Rules are kept when the command factory returns null or a visible
            // command, so a command whose created instance is invisible gets no XML rules.
            foreach (XmlNode node in nodes)
            {
                CommandAccessRight commandAccessRight = CommandAccessRight.CreateInstance(node);
                if (commandAccessRight != null)
                {
                    Command command = Command.CreateInstance(commandAccessRight.CommandName);
                    if ((command == null) || command.Visible)
                    {
                        this.commandAccessRights.Add(commandAccessRight.CommandName, commandAccessRight);
                    }
                }
            }
            // Any workflow at all gives Delete a GenericDelete right under the Unexistent state's
            // value, on top of the per-transition rights added below.
            if (owner.Transitions.Count > 0)
            {
                this.Add("Delete", owner.States.Unexistent, "GenericDelete");
            }
            foreach (Transition transition in owner.Transitions)
            {
                // A transition into Unexistent is a deletion, so its right enables Delete in the
                // source state. Transitions out of Unexistent, and those with an empty command,
                // add nothing.
                if (transition.ToState == owner.States.Unexistent)
                {
                    this.Add("Delete", transition.FromState, transition.Right);
                }
                else if ((transition.FromState != owner.States.Unexistent) && (transition.Command.Length > 0))
                {
                    this.Add(transition.Command, transition.FromState, transition.Right);
                }
            }
        }

        /// <summary>
        /// Creates a bare entry when the XML had none, and always puts the right into the enabling
        /// list for the given state. Example: two transitions from state 2 with rights R1 and R2
        /// leave the command enabled in state 2 for a user holding either one.
        /// </summary>
        internal void Add(string commandName, State state, string right)
        {
            CommandAccessRight accessRight = (CommandAccessRight) this.commandAccessRights[commandName];
            if (accessRight == null)
            {
                accessRight = new CommandAccessRight(commandName);
                this.commandAccessRights.Add(accessRight.CommandName, accessRight);
            }
            accessRight.Add(state.Value, true, right);
        }

        public void UpdateCommandState(CommandManager commandManager, IDataItem dataItem)
        {
            if (this.commandAccessRights != null)
            {
                CommandCollection commands = commandManager.Commands;
                // With no item the state -2 is used, so only rules listed under -2 apply;
                // condition and parameter checks for an unlisted state return true.
                int state = (dataItem == null) ? -2 : dataItem.State;
                foreach (CommandAccessRight right in this.commandAccessRights.Values)
                {
                    // Rules for commands that the manager does not hold are skipped.
                    Command command = commands[right.CommandName];
                    if (command != null)
                    {
                        // Conditions are checked before parameters, and whichever mode applies
                        // makes the plain rights lists unused for this command.
                        if (right.IsMulticondition)
                        {
                            if (right.VisibleNotEnabled)
                            {
                                command.Visible = right.IsEnabled(state, dataItem);
                            }
                            else
                            {
                                command.Enabled = right.IsEnabled(state, dataItem);
                            }
                        }
                        else if (!right.IsMultiparameter)
                        {
                            // Rights stored under state 0 are checked first for every item state,
                            // and a match there, enabling or blocking, decides without looking at
                            // the item's state. The item's own state is checked only when state 0
                            // yields neither. Example: state 0 has no matching right and state 4
                            // has an enabling right the user holds, so the command ends up enabled
                            // with no blocking right.
                            bool hasBlockingRight = false;
                            bool enabled = right.IsEnabled(0, ref hasBlockingRight);
                            if (!hasBlockingRight && !enabled)
                            {
                                enabled = right.IsEnabled(state, ref hasBlockingRight);
                            }
                            command.HasBlockingRight = hasBlockingRight;
                            command.Enabled = enabled;
                        }
                        else
                        {
                            // Parameter rules set only visibility; Enabled keeps its earlier
                            // value.
                            command.Visible = right.IsVisibleParameter(state);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rules for one command, keyed by integer state. The IsMulticondition and IsMultiparameter
        /// flags set while reading the XML decide which of the three maps UpdateCommandState uses.
        /// </summary>
        private class CommandAccessRight
        {
            private string commandName;
            private bool isMulticondition;
            private bool isMultiparameter;
            /// <summary>
            /// Each conditions node that is read sets this flag again, so the last one read decides
            /// for the whole command.
            /// </summary>
            private bool visibleNotEnabled;

            /// <summary>
            /// State, then enabling flag, then rights. The false list holds disabling rights and
            /// the true list enabling ones; a list may be empty when a node had no right attribute.
            /// </summary>
            private Dictionary<int, Dictionary<bool, List<string>>> accessRights = new Dictionary<int, Dictionary<bool, List<string>>>();

            /// <summary>
            /// Only the first condition set added for a state is kept.
            /// </summary>
            private Dictionary<int, MultiCondition> conditions = new Dictionary<int, MultiCondition>();

            /// <summary>
            /// Only the first parameter set added for a state is kept.
            /// </summary>
            private Dictionary<int, ParameterSet> parameters = new Dictionary<int, ParameterSet>();

            private CommandAccessRight(string commandName, XmlNodeList nodes)
            {
                this.commandName = commandName;
                foreach (XmlNode node in nodes)
                {
                    // The state attribute is a comma list such as "1,3", and every listed state
                    // gets the same rule; int.Parse throws FormatException on any part that is not
                    // an integer.
                    string stateList = node.Attributes["state"].Value;
                    char[] separator = new char[] { ',' };
                    foreach (string stateText in stateList.Split(separator))
                    {
                        int state = int.Parse(stateText);
                        if (!node.HasChildNodes)
                        {
                            string right = null;
                            if (node.Attributes["right"] != null)
                            {
                                right = node.Attributes["right"].Value;
                            }
                            // A bare enabled node adds an enabling right and a bare disabled node
                            // a disabling one.
                            bool enabled = node.Name == "enabled";
                            this.Add(state, enabled, right);
                        }
                        else if (node.ChildNodes[0].Name == "conditions")
                        {
                            // This runs inside the state loop, so every listed state gets its own
                            // MultiCondition, and each Condition looks up its variable again,
                            // which for CurrentEmployee means another database query.
                            MultiCondition mc = this.InitConditions(node.ChildNodes[0]);
                            this.Add(state, mc);
                            this.isMulticondition = true;
                            // True only when the conditions element has a child and its type
                            // attribute is exactly "visible"; UpdateCommandState then drives
                            // Visible instead of Enabled.
                            this.visibleNotEnabled = (node.ChildNodes[0].ChildNodes[0] != null) && ((node.ChildNodes[0].Attributes["type"] != null) ? (node.ChildNodes[0].Attributes["type"].Value == "visible") : false);
                        }
                        else if (node.ChildNodes[0].Name == "when")
                        {
                            // Here the node name becomes each Parameter's visibility flag instead
                            // of choosing an enabling or disabling list.
                            bool visible = node.Name == "enabled";
                            // Only the first child is read: its nested when nodes become the
                            // parameters, or the node itself when it has none.
                            ParameterSet ps = this.InitParameters(node.ChildNodes[0], visible);
                            this.Add(state, ps);
                            this.isMultiparameter = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns null when the conditions element is empty. Each condition child becomes a
            /// Condition, and the optional expression child's value attribute becomes the
            /// expression that combines them by name.
            /// </summary>
            private MultiCondition InitConditions(XmlNode root)
            {
                if (!root.HasChildNodes)
                {
                    return null;
                }
                XmlNodeList subconditions = root.SelectNodes("condition");
                XmlNode node = root.SelectSingleNode("expression");
                List<Condition> list = new List<Condition>();
                string expression = null;
                if ((subconditions != null) && (subconditions.Count > 0))
                {
                    list = this.GetSubconditions(subconditions);
                }
                if ((node != null) && (node.Attributes != null))
                {
                    expression = node.Attributes["value"].Value;
                }
                return new MultiCondition(list, expression);
            }

            private ParameterSet InitParameters(XmlNode root, bool visible)
            {
                XmlNodeList subparameters = root.SelectNodes("when");
                List<Parameter> parameters = new List<Parameter>();
                if ((subparameters != null) && (subparameters.Count > 0))
                {
                    parameters = this.GetSubparameters(subparameters, visible);
                }
                // With no nested when nodes, the root itself is the single parameter.
                if (subparameters.Count == 0)
                {
                    parameters.Add(new Parameter(root, visible));
                }
                return new ParameterSet(parameters);
            }

            private List<Condition> GetSubconditions(XmlNodeList subconditions)
            {
                List<Condition> list = new List<Condition>();
                foreach (XmlNode node in subconditions)
                {
                    list.Add(new Condition(node));
                }
                return list;
            }

            private List<Parameter> GetSubparameters(XmlNodeList subparameters, bool visible)
            {
                List<Parameter> list = new List<Parameter>();
                foreach (XmlNode node in subparameters)
                {
                    list.Add(new Parameter(node, visible));
                }
                return list;
            }

            public bool IsMulticondition
            {
                get { return  this.isMulticondition; }
            }

            public bool IsMultiparameter
            {
                get { return  this.isMultiparameter; }
            }

            public bool VisibleNotEnabled
            {
                get { return  this.visibleNotEnabled; }
            }
            internal CommandAccessRight(string commandName)
            {
                this.commandName = commandName;
            }

            /// <summary>
            /// Creates the state and flag levels on first use, so a call with a null right still
            /// records the state with an empty list. A repeated right is appended again.
            /// </summary>
            internal void Add(int state, bool enabled, string right)
            {
                Dictionary<bool, List<string>> dictionary;
                List<string> list = null;
                if (!this.accessRights.TryGetValue(state, out dictionary))
                {
                    dictionary = new Dictionary<bool, List<string>>();
                    this.accessRights.Add(state, dictionary);
                }
                if (!dictionary.TryGetValue(enabled, out list))
                {
                    list = new List<string>();
                    dictionary.Add(enabled, list);
                }
                if (right != null)
                {
                    list.Add(right);
                }
            }

            internal void Add(int state, MultiCondition mc)
            {
                if (!this.conditions.ContainsKey(state))
                {
                    this.conditions.Add(state, mc);
                }
            }

            internal void Add(int state, ParameterSet ps)
            {
                if (!this.parameters.ContainsKey(state))
                {
                    this.parameters.Add(state, ps);
                }
            }

            /// <summary>
            /// Reads the required name attribute and passes all enabled and disabled children in
            /// document order.
            /// </summary>
            internal static CommandStateManager.CommandAccessRight CreateInstance(XmlNode node)
            {
                return new CommandStateManager.CommandAccessRight(node.Attributes["name"].Value, node.SelectNodes("(enabled | disabled)"));
            }

            public string CommandName
            {
                get { return  this.commandName; }
            }

            /// <summary>
            /// hasBlockingRight is written only when a right matches, so the caller's value
            /// survives a miss. An unknown state or no matching right returns false. Example: state
            /// 3 lists disabled R1 and enabled R2; a user holding both gets false with
            /// hasBlockingRight true, and a user holding only R2 gets true.
            /// </summary>
            public bool IsEnabled(int state, ref bool hasBlockingRight)
            {
                User user = App.Session.User;
                Dictionary<bool, List<string>> dictionary;
                if (this.accessRights.TryGetValue(state, out dictionary))
                {
                    bool enabling = false;
                    // Runs the loop twice: false (the "disabled" rights) first, then true (the
                    // "enabled" rights). A matching disabling right wins over any enabling right
                    // and sets hasBlockingRight. The loop ends when enabling flips back to false.
                    do
                    {
                        List<string> list;
                        if (dictionary.TryGetValue(enabling, out list))
                        {
                            foreach (string requiredRight in list)
                            {
                                if (user.HasAccess(requiredRight))
                                {
                                    hasBlockingRight = !enabling;
                                    return enabling;
                                }
                            }
                        }
                        enabling = !enabling;
                    }
                    while (enabling);
                }
                return false;
            }

            /// <summary>
            /// Returns true when the state has no condition set, the set has no conditions, or the
            /// expression is empty; in every other case the evaluated expression decides.
            /// </summary>
            public bool IsEnabled(int state, IDataItem dataItem)
            {
                MultiCondition condition;
                return (!this.conditions.TryGetValue(state, out condition) || ((condition.Conditions == null) || (condition.Conditions.Count <= 0))) || ((string.IsNullOrEmpty(condition.Expression) || condition.EvaluateExpression(dataItem)));
            }

            /// <summary>
            /// Uses the same defaults as the condition check: no set or an empty parameter list
            /// means visible, and otherwise every parameter must pass.
            /// </summary>
            public bool IsVisibleParameter(int state)
            {
                ParameterSet set;
                return (!this.parameters.TryGetValue(state, out set) || ((set.Parameters == null) || (set.Parameters.Count <= 0))) || set.EvaluateExpression();
            }

            /// <summary>
            /// One named test from a condition element: an optional right the user must hold, and
            /// an optional comparison of a data field with a variable's value.
            /// </summary>
            internal class Condition
            {
                private string name;
                private string rightToCheck;
                private string variable;
                private string variableValue;
                private string dataField;
                /// <summary>
                /// Holds the last computed outcome, which is returned unchanged when evaluation
                /// throws.
                /// </summary>
                private bool result;

                public Condition(XmlNode element)
                {
                    this.Initialize(element);
                }

                /// <summary>
                /// Parsing runs before the variable lookup, so if the lookup throws, the right and
                /// data field stay set while the variable value stays null. Any exception,
                /// including one from a missing name or value attribute, is shown through
                /// App.ShowError, and the Condition is kept partly filled.
                /// </summary>
                private void Initialize(XmlNode element)
                {
                    try
                    {
                        if ((element.Attributes != null) && (element.Attributes.Count > 0))
                        {
                            if (!string.IsNullOrEmpty(element.Attributes["name"].Value))
                            {
                                this.name = element.Attributes["name"].Value;
                            }
                            if (!string.IsNullOrEmpty(element.Attributes["value"].Value))
                            {
                                string value = element.Attributes["value"].Value;
                                this.ParseConditionBody(value);
                                this.EvaluateVariable();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        App.ShowError(ex);
                    }
                }

                /// <summary>
                /// Two forms are read. With AND, the text before it is a comparison and the text
                /// after it a right: "($CurrentEmployee == [OwnerId]) AND #SomeRight" gives
                /// variable CurrentEmployee, field OwnerId and right SomeRight. Text starting with
                /// # is a right alone. Anything else leaves all three fields null.
                /// </summary>
                private void ParseConditionBody(string value)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value.Contains("AND"))
                        {
                            string[] separator = new string[] { "AND" };
                            // The split is case-sensitive and matches the bare substring; only the
                            // parts before the first and second AND are read.
                            string[] sides = value.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                            if (sides.Length >= 2)
                            {
                                this.rightToCheck = sides[1].Trim(new char[] { ' ', '#' });
                                sides[0] = sides[0].Trim(new char[] { ' ', '(', ')' });
                                string[] comparison = sides[0].Split(new string[] { "==" }, StringSplitOptions.RemoveEmptyEntries);
                                if (comparison.Length >= 2)
                                {
                                    this.variable = comparison[0].Trim(new char[] { ' ', '$' });
                                    this.dataField = comparison[1].Trim(new char[] { ' ', '[', ']' });
                                }
                            }
                        }
                        else if (value.StartsWith("#"))
                        {
                            this.rightToCheck = value.Trim(new char[] { ' ', '#' });
                        }
                    }
                }

                /// <summary>
                /// A missing side counts as passed, but at least one side must be present. Example:
                /// variable value "17" and first-row field "17" give true when the right is absent
                /// or held, and false when a set right is not held. With no dataset the field is
                /// skipped and only the right decides.
                /// </summary>
                public bool EvaluateResult(DataSet ds)
                {
                    try
                    {
                        bool? nullable = null;
                        string strA = null;
                        if (!string.IsNullOrEmpty(this.rightToCheck))
                        {
                            nullable = new bool?(App.Session.User.HasAccess(this.rightToCheck));
                        }
                        // The field is read only from the first row of the first table, and only
                        // when a variable value exists, so a null employee lookup leaves the
                        // comparison out entirely.
                        if ((((!string.IsNullOrEmpty(this.dataField) && !string.IsNullOrEmpty(this.variableValue)) && ((ds != null) && (ds.Tables.Count > 0))) && ((ds.Tables[0].Rows.Count > 0) && ds.Tables[0].Columns.Contains(this.dataField))))
                        {
                            strA = ds.Tables[0].Rows[0][this.dataField].ToString();
                        }
                        if ((strA == null) && !nullable.HasValue)
                        {
                            this.result = false;
                        }
                        else
                        {
                            // The comparison is an ordinal string match of the field's ToString
                            // with the variable value; a boolean column prints "True" or "False",
                            // which matches those literal variables.
                            this.result = ((strA == null) ? true : (strA == this.variableValue)) && (nullable.HasValue ? nullable.Value : true);
                        }
                    }
                    catch (Exception ex)
                    {
                        App.ShowError(ex);
                    }
                    return this.result;
                }

                /// <summary>
                /// CurrentEmployee is resolved by a scalar database function, and NULL or no result
                /// leaves the value null. True and False are used as literal values, and any other
                /// non-empty name throws, which Initialize catches.
                /// </summary>
                private void EvaluateVariable()
                {
                    if (!string.IsNullOrEmpty(this.variable))
                    {
                        if (this.variable == "CurrentEmployee")
                        {
                            using (AdfConnection connection = App.Session.CreateConnection())
                            {
                                connection.Open();
                                using (AdfCommand command = new AdfCommand("SELECT [dbo].[adfGetCurrentEmployeeID]()", connection))
                                {
                                    object employeeId;
                                    command.CommandType = CommandType.Text;
                                    if ((employeeId = command.ExecuteScalar()) == DBNull.Value)
                                    {
                                        this.variableValue = null;
                                    }
                                    else if (employeeId != null)
                                    {
                                        this.variableValue = employeeId.ToString();
                                    }
                                    else
                                    {
                                        this.variableValue = null;
                                    }
                                }
                                return;
                            }
                        }
                        if ((this.variable != "True") && (this.variable != "False"))
                        {
                            throw new Exception("Only CurrentEmployee variable is implemented for now");
                        }
                        this.variableValue = this.variable;
                    }
                }

                public string Name
                {
                    get { return  this.name; }
                }

                public string RightToCheck
                {
                    get { return  this.rightToCheck; }
                }

                public string Variable
                {
                    get { return  this.variable; }
                }

                public string DataField
                {
                    get { return  this.dataField; }
                }

                public bool Result
                {
                    get { return  this.result; }
                }

                public string VariableValue
                {
                    get { return  this.variableValue; }
                }

                public override string ToString()
                {
                    return string.Format("Name: {0}, RightToCheck: {1}, Variable: {2}, DataField: {3}, Result: {4}", new object[] { this.name, this.rightToCheck, this.variable, this.dataField, this.result });
                }
            }

            /// <summary>
            /// Named conditions combined by an expression over their names, using | for or, &amp;
            /// for and, parentheses for grouping, and t and f as constants.
            /// </summary>
            internal class MultiCondition
            {
                public MultiCondition(List<CommandStateManager.CommandAccessRight.Condition> conditions, string expression)
                {
                    this.Conditions = conditions;
                    this.Expression = expression;
                }

                /// <summary>
                /// Every condition is evaluated up front, against the item's DataSet or null when
                /// there is no item. Names must be unique because Dictionary.Add throws on a
                /// repeat. Example: conditions IsOwner and CanEdit map to a and b, so "IsOwner
                /// &amp; CanEdit" becomes "a&amp;b".
                /// </summary>
                public bool EvaluateExpression(IDataItem dataItem)
                {
                    Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
                    Dictionary<string, string> subconditionNameMap = new Dictionary<string, string>();
                    char ch = 'a';
                    foreach (CommandStateManager.CommandAccessRight.Condition condition in this.Conditions)
                    {
                        dictionary.Add(condition.Name, condition.EvaluateResult((dataItem == null) ? null : dataItem.DataSet));
                        subconditionNameMap.Add(ch.ToString(), condition.Name);
                        ch++;
                    }
                    // Each condition name in the expression is replaced by a single letter,
                    // assigned in order from 'a'. Longer names are replaced first, so a name that
                    // is contained in another name leaves that name intact. Replace still works on
                    // substrings, so a name contained in the letters already substituted changes
                    // those too.
                    string expression = this.Expression;
                    foreach (KeyValuePair<string, string> pair in subconditionNameMap.OrderByDescending(p => p.Value.Length))
                    {
                        expression = expression.Replace(pair.Value, pair.Key);
                    }
                    expression = expression.Replace(" ", "");
                    return CalculateExpression(dictionary, subconditionNameMap, expression);
                }

                /// <summary>
                /// Recursive descent over the letter form. | is split before &amp;, so &amp; binds
                /// tighter, and only operators outside parentheses split. Example: in "(a|b)&amp;c"
                /// the | is inside parentheses, so the text splits at &amp; into "(a|b)" and "c",
                /// and "(a|b)" loses its outer pair to become "a|b". Both sides of an operator are
                /// evaluated before they are combined.
                /// </summary>
                private static bool CalculateExpression(Dictionary<string, bool> subconditionValues, Dictionary<string, string> subconditionNameMap, string expression)
                {
                    expression = expression.Trim();
                    foreach (KeyValuePair<string, string> pair in subconditionNameMap)
                    {
                        // Letter lookup comes before the t and f constants, so with six or more
                        // conditions f names the sixth condition, and with twenty or more t names
                        // the twentieth.
                        if ((expression == pair.Key) && subconditionValues.ContainsKey(pair.Value))
                        {
                            return subconditionValues[pair.Value];
                        }
                    }
                    if (expression == "t")
                    {
                        return true;
                    }
                    if (expression == "f")
                    {
                        return false;
                    }
                    char[] chars = expression.ToCharArray();
                    int depth = 0;
                    for (int i = 0; i < expression.Length; i++)
                    {
                        if (chars[i] == '(')
                        {
                            depth++;
                        }
                        if (chars[i] == ')')
                        {
                            depth--;
                        }
                        // A | in the first position is not treated as an operator.
                        if (((depth == 0) && (i > 0)) && (chars[i] == '|'))
                        {
                            bool left = CalculateExpression(subconditionValues, subconditionNameMap, expression.Substring(0, i));
                            bool right = CalculateExpression(subconditionValues, subconditionNameMap, expression.Substring(i + 1, (expression.Length - i) - 1));
                            if (left)
                            {
                                return true;
                            }
                            return right;
                        }
                    }
                    for (int j = 0; j < expression.Length; j++)
                    {
                        if (chars[j] == '(')
                        {
                            depth++;
                        }
                        if (chars[j] == ')')
                        {
                            depth--;
                        }
                        if ((depth == 0) && (chars[j] == '&'))
                        {
                            bool left = CalculateExpression(subconditionValues, subconditionNameMap, expression.Substring(0, j));
                            bool right = CalculateExpression(subconditionValues, subconditionNameMap, expression.Substring(j + 1, (expression.Length - j) - 1));
                            if (left)
                            {
                                return right;
                            }
                            return false;
                        }
                    }
                    // With no top-level operator, the text is taken to be wrapped in one pair of
                    // parentheses, and its first and last characters are stripped.
                    return CalculateExpression(subconditionValues, subconditionNameMap, expression.Substring(1, expression.Length - 2));
                }

                public override string ToString()
                {
                    return string.Format("Conditions: {0}, Expression: {1}", this.Conditions.Count, this.Expression);
                }

                public List<CommandStateManager.CommandAccessRight.Condition> Conditions { get; set; }

                public string Expression { get; set; }
            }

            /// <summary>
            /// One when node: its table, column, filter and value go with the visibility flag to
            /// App.Session.CheckCondition, and any attribute missing from the node stays null.
            /// </summary>
            internal class Parameter
            {
                public Parameter()
                {
                }

                public Parameter(XmlNode root, bool visible)
                {
                    if (root.Attributes != null)
                    {
                        this.ParameterVisible = visible;
                        XmlAttribute attribute = root.Attributes["tablename"];
                        if (attribute != null)
                        {
                            this.ParameterTablename = attribute.Value;
                        }
                        attribute = root.Attributes["column"];
                        if (attribute != null)
                        {
                            this.ParameterColumn = attribute.Value;
                        }
                        attribute = root.Attributes["filter"];
                        if (attribute != null)
                        {
                            this.ParameterFilter = attribute.Value;
                        }
                        attribute = root.Attributes["value"];
                        if (attribute != null)
                        {
                            this.ParameterValue = attribute.Value;
                        }
                    }
                }

                public bool ParameterVisible { get; set; }

                public string ParameterTablename { get; set; }

                public string ParameterColumn { get; set; }

                public string ParameterFilter { get; set; }

                public string ParameterValue { get; set; }

                /// <summary>
                /// Calls the session on every read; nothing is cached.
                /// </summary>
                public bool IsEnabled
                {
                    get { return App.Session.CheckCondition(this.ParameterVisible, this.ParameterTablename, this.ParameterColumn, this.ParameterFilter, this.ParameterValue); }
                }
            }

            internal class ParameterSet
            {
                public ParameterSet(List<CommandStateManager.CommandAccessRight.Parameter> parameters)
                {
                    this.Parameters = parameters;
                }

                /// <summary>
                /// ANDs all parameters and stores the result in IsEnabled. Once one fails,
                /// &amp;&amp; stops calling CheckCondition for the rest, and an empty list gives
                /// true.
                /// </summary>
                public bool EvaluateExpression()
                {
                    this.IsEnabled = true;
                    foreach (CommandStateManager.CommandAccessRight.Parameter parameter in this.Parameters)
                    {
                        this.IsEnabled = this.IsEnabled && parameter.IsEnabled;
                    }
                    return this.IsEnabled;
                }

                public List<CommandStateManager.CommandAccessRight.Parameter> Parameters { get; set; }

                public bool IsEnabled { get; set; }
            }
        }
    }
}
