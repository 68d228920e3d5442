/*
 * Computes the completion list for the code editor at a cursor position in a module's text. The
 * text from the line start to the cursor is tested with regular expressions: inside a comment, an
 * open string literal, a procedure or function name, or right after a number's decimal point,
 * nothing is offered. Otherwise it gathers the elements in scope: built-in globals, module
 * variables and functions, variables visible at the cursor, configuration globals, and ThisForm
 * and Glob where they apply. A dotted chain such as Obj.Field. is resolved through each type's
 * Members to list the members of its last part, and results are labelled in English or Russian
 * according to the settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Configurator.Configuration;
using L9Analysis;
using Configurator.UI.Utils.L9Structures;
using Configurator.UI.Utils.ProgramElements;
using Configurator.Utils;

namespace Configurator.UI.Utils
{
    static class IntellisenceHelper
    {
        /// <summary>
        /// Everything in scope is gathered, whatever the cursor position, except the variables from
        /// GetDeclaredVariables, which depend on the function enclosing the cursor. ThisForm is
        /// added only for form modules, and Glob only when the enclosing document holds a
        /// GlobalModule, typed with that module's parsed form.
        /// </summary>
        private static NamedElementContainer<NamedElement> GetCurrentScopeElements(ConfigurationModule module, int currentPosition)
        {
            L9Module l9Module = ModulesManager.GetModule(module);

            NamedElementContainer<NamedElement> result = new NamedElementContainer<NamedElement>(GlobalL9Elements.All);

            result.AddRange(l9Module.VariableDefinitions.SelectMany(d => d.Names.Select(n => (NamedElement)new L9Variable(n))));
            result.AddRange(l9Module.Functions.Select(f => (NamedElement)f.DefinedMethod));

            result.AddRange(GetDeclaredVariables(l9Module, currentPosition).Cast<NamedElement>());
            result.AddRange(ConfigurationObjects.Globals.Cast<NamedElement>());

            if (module is ConfigurationForm)
            {
                result.Add(
                    new L9Variable(
                        "ThisForm", 
                        "ЭтаФорма",
                        new L9TypeConfigurationForm((ConfigurationForm)module),
                        "Intellisence_ThisForm"
                    )
                );
            }

            ConfigurationDocument doc = module.FindParent<ConfigurationDocument>(false);
            if (doc != null)
            {
                GlobalModule globalModule = doc.GetNodes().OfType<GlobalModule>().FirstOrDefault();

                if (globalModule != null)
                {
                    result.Add(
                        new L9Variable(
                            "Glob",
                            "Глоб",
                            new L9TypeModule(ModulesManager.GetModule(globalModule)),
                            "Intellisence_Glob"
                        )
                    );
                }
            }

            return result;
        }
              
        /// <summary>
        /// Only a New expression whose type name is a quoted literal naming a known global type
        /// yields a type; for example, New "Name" looks up Name. Anything else, including an empty
        /// literal of just two quotes, gives L9Type.Undefined.
        /// </summary>
        private static L9Type GetTypeOf(IExpression expression)
        {
            NewObject newObject = expression as NewObject;

            if (newObject != null)
            {
                string typeName = string.Empty;

                L9Analysis.Constant constant = newObject.TypeName as L9Analysis.Constant;

                if (constant != null && constant.Value.Length > 2 &&
                    constant.Value[0] == '\"' && constant.Value[constant.Value.Length - 1] == '\"')
                {
                    typeName = constant.Value.Substring(1, constant.Value.Length - 2);

                    if (GlobalL9Elements.Types.Contains(typeName))
                    {
                        return GlobalL9Elements.Types[typeName];
                    }
                }
            }

            return L9Type.Undefined;
        }

        /// <summary>
        /// Collects names from explicit variable definitions and from assignments whose target is a
        /// single bare name, typed by GetTypeOf from the assigned value, plus the For iterators.
        /// Only the constructions in the given sequence are examined; their nested blocks are not
        /// searched.
        /// </summary>
        private static IEnumerable<L9Variable> GetDeclaredVariables(IEnumerable<IL9Construction> constructions)
        {
            List<L9Variable> result = new List<L9Variable>(
                constructions.OfType<L9VariablesDefinition>().SelectMany(d => d.Names).Select(name => new L9Variable(name))
            );

            List<Assigning> assigningConstructions = 
                constructions.OfType<OperatorConstruction>().Select(o => o.Operator).OfType<Assigning>().ToList();

            foreach (Assigning a in assigningConstructions)
            {
                // A target with more than one component, such as Obj.Field, assigns to a member
                // and does not declare a variable.
                if (a.Variable.Components.Count == 1 && a.Variable.Components[0] is FieldAccessComponent)
                {
                    string variable = a.Variable.Components[0].Name;

                    if (!string.IsNullOrEmpty(variable))
                    {
                        result.Add(new L9Variable(variable, variable, GetTypeOf(a.NewValue)));
                    }
                }
            }

            result.AddRange(GetIterators(constructions));

            return result;
        }

        private static IEnumerable<L9Variable> GetIterators(IEnumerable<IL9Construction> constructions)
        {
            IEnumerable<ForConstruction> forConstructions = constructions.Where(c => c is ForConstruction).Cast<ForConstruction>();

            List<L9Variable> result = new List<L9Variable>();

            foreach (ForConstruction f in forConstructions)
            {
                // The iterator's first component names the loop variable, and its type is left
                // undefined.
                string iteratorName = f.Iterator.Components[0].Name;

                if (!string.IsNullOrEmpty(iteratorName))
                {
                    result.Add(new L9Variable(iteratorName, iteratorName, L9Type.Undefined));
                }
            }

            return result;
        }

        private static IEnumerable<L9Variable> GetDeclaredVariables(L9Module module, int currentPosition)
        {
            // The enclosing function is the first one whose span holds the cursor, with the begin
            // position inclusive and the end position exclusive.
            L9MethodDefinition function = module.Functions.FirstOrDefault(
                m => m.RelativeLocation.BeginPosition <= currentPosition && m.RelativeLocation.EndPosition > currentPosition
            );

            if (function != null)
            {
                // While the cursor is still in the function header, no local variables or
                // parameters are offered.
                if (currentPosition < function.RelativeLocation.BeginPosition + function.HeaderLength)
                {
                    return new L9Variable[0];
                }

                return function.Parameters.Select(n => new L9Variable(n)).Concat(GetDeclaredVariables(function.NestedConstructions)).Concat(GetIterators(function.NestedConstructions));
                
            }
            else
            {
                // Outside any function, the variables come from the module-level code.
                return GetDeclaredVariables(module.CodeConstructions);
            }
        }

        private static readonly string _identifier = @"(?<Identifier>([A-zА-я_][A-zА-я0-9_]*))";
        private static readonly string _doubleValue = @"\d+\.$";
        /// <summary>
        /// Matches a dotted identifier chain at the end of the text, optionally followed by a
        /// trailing dot. For example, "x = Obj.Field." captures Obj and Field with LastDot set.
        /// </summary>
        private static readonly string _members = string.Format(@"({0}\.)*{0}(?<LastDot>\.)?$", _identifier);
        private static readonly string _comment = @"//([^\r\n])*$";
        /// <summary>
        /// The count of captured quote characters decides whether the cursor sits inside a string
        /// literal: an odd count means it does.
        /// </summary>
        private static readonly string _quotes = @"([^\r\n""]((?<quote>""))?)*$";
        private static readonly string _procedureName = string.Format(@"(Procedure|Function|Процедура|Функция) +{0}$", _identifier);

        private static readonly Regex _doubleValRegex = new Regex(_doubleValue, RegexOptions.Compiled);
        private static readonly Regex _membersRegex = new Regex(_members, RegexOptions.Compiled);
        private static readonly Regex _commentRegex = new Regex(_comment, RegexOptions.Compiled);
        private static readonly Regex _quotesRegex = new Regex(_quotes, RegexOptions.Compiled);
        private static readonly Regex _procedureNameRegex = new Regex(_procedureName, RegexOptions.Compiled);

        /// <summary>
        /// Cuts the current line up to the cursor and applies the filters in order. If no dotted
        /// chain ends the text, or a single name without a dot does, the whole scope is returned
        /// for the editor to filter. Otherwise the first name must be in scope, and each middle
        /// part is resolved through the previous variable's return type; any failure returns an
        /// empty list. Example: "Obj.Field.Su" has 3 identifiers and no trailing dot, so the loop
        /// resolves only Field, and the members of Field's type are listed. ownerType ends as the
        /// type in which the last resolved part was found.
        /// </summary>
        private static NamedElementContainer<NamedElement> GetPossibleElements(string moduleText, ConfigurationModule module, int currentPosition, int lineBeginPosition, out L9Type ownerType)
        {            
            ownerType = null;

            string lineText = moduleText.Substring(lineBeginPosition, currentPosition - lineBeginPosition);
            if (_commentRegex.Match(lineText).Success)
            {
                return new NamedElementContainer<NamedElement>();
            }
            // An odd number of quote captures is taken to mean an unclosed string literal.
            if (_quotesRegex.Match(lineText).Groups["quote"].Captures.Count % 2 != 0)
            {
                return new NamedElementContainer<NamedElement>();
            }
            if (_procedureNameRegex.Match(lineText).Success)
            {
                return new NamedElementContainer<NamedElement>();
            }

            NamedElementContainer<NamedElement> scopeItems = GetCurrentScopeElements(module, currentPosition);

            Match membersMatch = _membersRegex.Match(lineText);

            if (!membersMatch.Success)
            {
                Match doubleValMatch = _doubleValRegex.Match(lineText);

                // Text such as "x = 12." ends in a decimal point, so no completion is offered.
                if (doubleValMatch.Success)
                {
                    return new NamedElementContainer<NamedElement>();
                }

                return scopeItems;
            }

            List<string> identifiers = membersMatch.Groups["Identifier"].Captures.Cast<Capture>().Select(c => c.Value).ToList();

            bool lastDot = membersMatch.Groups["LastDot"].Success;

            if (identifiers.Count == 1 && !lastDot)
            {
                return scopeItems;
            }
            if (!scopeItems.Contains(identifiers[0]))
            {
                return new NamedElementContainer<NamedElement>();
            }

            NamedElement currentElement = scopeItems[identifiers[0]];

            if (currentElement is L9TypeMember)
            {
                // For a single resolved name, ownerType is that element's return type, and only
                // when the element is an L9TypeMember.
                ownerType = ((L9TypeMember)currentElement).GetReturnType();
            }

            // Without a trailing dot, the last identifier is the partial word being typed, so it
            // is not resolved.
            int exceptedParametersCount = lastDot ? identifiers.Count : identifiers.Count - 1;
            for (int i = 1; i < exceptedParametersCount; i++)
            {
                if (!(currentElement is L9Variable))
                {
                    ownerType = null;
                    return new NamedElementContainer<NamedElement>();
                }
                ownerType = ((L9Variable)currentElement).GetReturnType();
                if (!ownerType.Members.Contains(identifiers[i]))
                {
                    ownerType = null;
                    return new NamedElementContainer<NamedElement>();
                }
                currentElement = ownerType.Members[identifiers[i]];
            }

            if (!(currentElement is L9Variable))
            {
                return new NamedElementContainer<NamedElement>();
            }

            return new NamedElementContainer<NamedElement>(((L9Variable)currentElement).GetReturnType().Members.Cast<NamedElement>());
        }

        public static IEnumerable<IntellisenceItem> GetPossibleIntellisenceItems(string moduleText, ConfigurationModule module, int currentPosition, int lineBeginPosition, out L9Type ownerType)
        {
            NamedElementContainer<NamedElement> elements = GetPossibleElements(moduleText, module, currentPosition, lineBeginPosition, out ownerType);

            // Select is deferred, so each element is wrapped only when the caller enumerates the
            // result.
            if (Settings.Current.SyntaxLanguage == SyntaxLanguage.Russian)
            {
                return elements.Select(e => new IntellisenceItem(e.RussianName, e));
            }
            else
            {
                return elements.Select(e => new IntellisenceItem(e.EnglishName, e));
            }
        }

        /// <summary>
        /// Same as the overload above, but the owner type is discarded.
        /// </summary>
        public static IEnumerable<IntellisenceItem> GetPossibleIntellisenceItems(string moduleText, ConfigurationModule module, int currentPosition, int lineBeginPosition)
        {
            L9Type ownerType;

            return GetPossibleIntellisenceItems(moduleText, module, currentPosition, lineBeginPosition, out ownerType);
        }

    }
}
