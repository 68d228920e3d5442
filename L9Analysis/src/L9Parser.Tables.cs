/*
 * Holds the parser's fixed lookup data: a display name for each token type, the state tables of
 * four prediction automata, and follow sets for the elements of each rule. Each automaton is
 * stored as run-length encoded strings. DFA.UnpackEncodedString and
 * DFA.UnpackEncodedStringToUnsignedChars expand them into per-state arrays once, during type
 * initialization, so all parser instances share them. The follow sets are BitSets over token
 * types, named after the element they follow and the rule containing it. The synpred group repeats
 * those sets for speculative fragments, and initializers run in the order written, so each
 * DFA*_transition field comes after its row strings.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace L9Analysis {
public partial class L9Parser : Parser
{
    /// <summary>
    /// Positional: in the ANTLR 3 runtime the entry at index t is the display name of token type t,
    /// so the order must match the type numbers the lexer assigns, and inserting or removing a name
    /// shifts every later type. The first four entries are the runtime's reserved types; quoted
    /// entries are literal tokens from the grammar. Worked number: the array has 127 entries, so
    /// ':' sits at index 119, '(' at 120 and '.' at 126, which is what FOLLOW_119 or FOLLOW_120 in
    /// the field names below refer to. Readonly fixes only the reference; the array itself stays
    /// writable.
    /// </summary>
    public static readonly string[] tokenNames = new string[] {
        "<invalid>", "<EOR>", "<DOWN>", "<UP>", "BRACKETS", "EXPRESSION", "KEY_IF", "ENDOPERATOR", "KEYGOTO", "LABEL", "KEYCONTINUE", "KEYBREAK", "KEYRETURN", "EQUALITY", "KEYNEW", "INT", "FLOAT", "STRING", "KEYTRUE", "KEYFALSE",
        "KEYUNDEFINED", "KEYDICT", "ID", "PLUSMINUSOPERATOR", "KEYNOT", "BINARYONLYOPERATOR", "SLASH", "KEYAND", "KEYOR", "BACKSLASH", "KEYTRY", "KEYEXCEPT", "KEYENDTRY", "KEYIF", "KEYTHEN", "OPENSLASH", "KEYELSIF", "KEYELSE", "KEYENDIF",
        "KEYWHILE", "KEYDO", "KEYFOR", "KEYEACH", "KEYIN", "KEYTO", "KEYENDDO", "KEYENDFUNCTION", "KEYENDPROCEDURE", "KEYVAR", "D", "I", "C", "T", "S_", "L_", "O_", "V_", "A", "N", "I_", "O", "R", "N_", "E_", "U", "E", "T_", "A_",
        "F", "L", "S", "Zh_", "Soft_", "P_", "R_", "D_", "W", "Y_", "Ii_", "G", "Z_", "B", "K", "K_", "Yu_", "Ch_", "KEYRAISE", "H", "G_", "C_", "Ya_", "Y", "X", "P", "KEYEXECUTE", "V", "M_", "F_", "U_", "LETTER", "EXPONENT", "COMMENT",
        "WS", "HEX_DIGIT", "UNICODE_ESC", "OCTAL_ESC", "ESC_SEQ", "J", "M", "Q", "Z", "B_", "Yo_", "H_", "Sh_", "Shc_", "Hard_", "Ea_", "OTHERSYMBOL", "':'", "'('", "')'", "','", "'?'", "'['", "']'", "'.'"
    };

    static readonly string[] DFA6_transitionS = {
			"\u0001\u0002\u0001\uFFFF\u0001\u0003\u0001\u0004\u0001\u0005\u0009\uFFFF\u0001\u0001",
			"\u0001\uFFFF",
			"",
			"",
			"",
			"\u0001\uFFFF",
			"",
			"",
			"",
			""
	};

    /// <summary>
    /// Per-state fallback taken on the end-of-token symbol when no regular edge matches, -1 meaning
    /// none. Like every per-state array below, it must unpack to exactly one entry per string of
    /// DFA6_transitionS, or a lookup for a later state runs past its end.
    /// </summary>
    static readonly short[] DFA6_eot = DFA.UnpackEncodedString("\n\uFFFF");
    /// <summary>
    /// Per-state edge followed when the lookahead is EOF; the ANTLR 3 runtime then takes the
    /// alternative from the accept entry of that target state, and -1 means EOF is not expected in
    /// that state.
    /// </summary>
    static readonly short[] DFA6_eof = DFA.UnpackEncodedString("\n\uFFFF");
    static readonly char[] DFA6_min = DFA.UnpackEncodedStringToUnsignedChars("\u0001\u0008\u0001\u0000\u0003\uFFFF\u0001\u0000\u0004\uFFFF");
    /// <summary>
    /// Highest token type with an edge out of each state. Worked example of the lookup: if a state
    /// had min 40 and max 45, type 42 would read element 2 of its row, while type 46 would skip the
    /// row and fall back to eot or eof.
    /// </summary>
    static readonly char[] DFA6_max = DFA.UnpackEncodedStringToUnsignedChars("\u0001\u0016\u0001\u0000\u0003\uFFFF\u0001\u0000\u0004\uFFFF");
    /// <summary>
    /// Alternative chosen when prediction reaches each state: an entry of 1 or more ends prediction
    /// with that alternative number, while -1 marks a state that is not final and must keep reading
    /// tokens.
    /// </summary>
    static readonly short[] DFA6_accept = DFA.UnpackEncodedString("\u0002\uFFFF\u0001\u0003\u0001\u0004\u0001\u0005\u0001\uFFFF\u0001\u0001\u0001\u0002\u0001\u0006\u0001\u0007");
    /// <summary>
    /// Marks the states whose next step cannot be taken from the tables. A non-negative entry is
    /// the case number handed to the automaton's special-state callback, which picks the edge in
    /// code. An entry of -1 marks an ordinary table-driven state.
    /// </summary>
    static readonly short[] DFA6_special = DFA.UnpackEncodedString("\u0001\uFFFF\u0001\u0000\u0003\uFFFF\u0001\u0001\u0004\uFFFF}>");
	/// <summary>
	/// Unpacks every row once, at type initialization, into the jagged array the automaton walks.
	/// It must stay below DFA6_transitionS, because static initializers within one part of a class
	/// run in textual order. If moved above, ConvertAll would receive a null array, throw
	/// ArgumentNullException and make the whole type initializer fail.
	/// </summary>
	static readonly short[][] DFA6_transition = System.Array.ConvertAll(DFA6_transitionS, DFA.UnpackEncodedString);

    /// <summary>
    /// Rows of a second ten-state automaton in the same encoding as DFA6_transitionS. Its first row
    /// is character for character the first row of DFA11_transitionS, yet each decision keeps its
    /// own copy, so editing one table leaves the other unchanged.
    /// </summary>
    static readonly string[] DFA8_transitionS = {
			"\u0001\u0007\u0006\u0003\u0001\u0004\u0001\u0005\u0002\u0001\u005F\uFFFF\u0001\u0006\u0002\uFFFF\u0001\u0002",
			"",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"",
			"",
			"",
			""
	};

    /// <summary>
    /// DFA8's end-of-token and EOF fallbacks, one entry per state as for DFA6; a lookahead with no
    /// matching edge and a -1 fallback ends prediction with an error.
    /// </summary>
    static readonly short[] DFA8_eot = DFA.UnpackEncodedString("\n\uFFFF");
    static readonly short[] DFA8_eof = DFA.UnpackEncodedString("\n\uFFFF");
    static readonly char[] DFA8_min = DFA.UnpackEncodedStringToUnsignedChars("\u0001\u000E\u0001\uFFFF\u0004\u0000\u0004\uFFFF");
    static readonly char[] DFA8_max = DFA.UnpackEncodedStringToUnsignedChars("\u0001\u007B\u0001\uFFFF\u0004\u0000\u0004\uFFFF");
    /// <summary>
    /// Final alternatives for DFA8: the alternative number for a state that ends prediction, -1 for
    /// the rest.
    /// </summary>
    static readonly short[] DFA8_accept = DFA.UnpackEncodedString("\u0001\uFFFF\u0001\u0001\u0004\uFFFF\u0001\u0004\u0001\u0005\u0001\u0002\u0001\u0003");
    /// <summary>
    /// The runtime passes these numbers, not the state index, to the special-state callback, so its
    /// cases must stay aligned with them when states are added or renumbered.
    /// </summary>
    static readonly short[] DFA8_special = DFA.UnpackEncodedString("\u0002\uFFFF\u0001\u0000\u0001\u0001\u0001\u0002\u0001\u0003\u0004\uFFFF}>");
	/// <summary>
	/// Placed after DFA8_transitionS for the same initialization-order reason as DFA6_transition.
	/// </summary>
	static readonly short[][] DFA8_transition = System.Array.ConvertAll(DFA8_transitionS, DFA.UnpackEncodedString);

    /// <summary>
    /// Rows of a ten-state automaton that starts from the same first row as DFA8_transitionS and
    /// differs in the rows after it.
    /// </summary>
    static readonly string[] DFA11_transitionS = {
			"\u0001\u0007\u0006\u0003\u0001\u0004\u0001\u0005\u0002\u0001\u005F\uFFFF\u0001\u0006\u0002\uFFFF\u0001\u0002",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"",
			""
	};

    /// <summary>
    /// DFA11's fallback arrays; like its bounds, accept and special arrays they must unpack to one
    /// entry for each of the ten rows above.
    /// </summary>
    static readonly short[] DFA11_eot = DFA.UnpackEncodedString("\n\uFFFF");
    static readonly short[] DFA11_eof = DFA.UnpackEncodedString("\n\uFFFF");
    /// <summary>
    /// Bounds for DFA11, used in the same transition[state][t - min] lookup as DFA6; the max array
    /// is a separate field, so changing the first-row range means editing both strings.
    /// </summary>
    static readonly char[] DFA11_min = DFA.UnpackEncodedStringToUnsignedChars("\u0001\u000E\u0007\u0000\u0002\uFFFF");
    static readonly char[] DFA11_max = DFA.UnpackEncodedStringToUnsignedChars("\u0001\u007B\u0007\u0000\u0002\uFFFF");
    /// <summary>
    /// Alternative numbers for DFA11's final states, -1 elsewhere.
    /// </summary>
    static readonly short[] DFA11_accept = DFA.UnpackEncodedString("\u0008\uFFFF\u0001\u0001\u0001\u0002");
    /// <summary>
    /// Special-state case numbers for DFA11, handed to its callback in place of the state index.
    /// </summary>
    static readonly short[] DFA11_special = DFA.UnpackEncodedString("\u0001\uFFFF\u0001\u0000\u0001\u0001\u0001\u0002\u0001\u0003\u0001\u0004\u0001\u0005\u0001\u0006\u0002\uFFFF}>");
	/// <summary>
	/// Must follow DFA11_transitionS so ConvertAll sees an initialized array.
	/// </summary>
	static readonly short[][] DFA11_transition = System.Array.ConvertAll(DFA11_transitionS, DFA.UnpackEncodedString);

    /// <summary>
    /// Rows of the largest automaton here, thirteen states, in the same pair encoding; most of its
    /// strings are empty, states with no outgoing edges.
    /// </summary>
    static readonly string[] DFA19_transitionS = {
			"\u0001\u0001\u0002\uFFFF\u0001\u0002\u0001\u0003\u0001\u0004",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"\u0001\uFFFF",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			""
	};

    /// <summary>
    /// Per-state end-of-token and EOF fallbacks for DFA19's thirteen states.
    /// </summary>
    static readonly short[] DFA19_eot = DFA.UnpackEncodedString("\r\uFFFF");
    static readonly short[] DFA19_eof = DFA.UnpackEncodedString("\r\uFFFF");
    /// <summary>
    /// Token-type bounds for DFA19's rows, the same min and max pairing as DFA6.
    /// </summary>
    static readonly char[] DFA19_min = DFA.UnpackEncodedStringToUnsignedChars("\u0001\u0021\u0003\u0000\u0009\uFFFF");
    static readonly char[] DFA19_max = DFA.UnpackEncodedStringToUnsignedChars("\u0001\u0026\u0003\u0000\u0009\uFFFF");
    /// <summary>
    /// Final alternative per state for DFA19, -1 for states that keep reading.
    /// </summary>
    static readonly short[] DFA19_accept = DFA.UnpackEncodedString("\u0004\uFFFF\u0001\u0009\u0001\u0001\u0001\u0002\u0001\u0003\u0001\u0004\u0001\u0005\u0001\u0006\u0001\u0007\u0001\u0008");
    /// <summary>
    /// Special-state case numbers for DFA19, -1 for table-driven states.
    /// </summary>
    static readonly short[] DFA19_special = DFA.UnpackEncodedString("\u0001\uFFFF\u0001\u0000\u0001\u0001\u0001\u0002\u0009\uFFFF}>");
	/// <summary>
	/// Depends on DFA19_transitionS being initialized first, as with the other transition arrays.
	/// </summary>
	static readonly short[][] DFA19_transition = System.Array.ConvertAll(DFA19_transitionS, DFA.UnpackEncodedString);

    /// <summary>
    /// Follow sets start here. Each BitSet is built from 64-bit words, where bit b of word k stands
    /// for token type 64k + b, numbered as in tokenNames. In ANTLR 3 such a set lists the tokens
    /// that may come next after the named element, and error recovery resynchronizes on them.
    /// Worked number: 2UL has only bit 1 set, type 1, &lt;EOR&gt;, so the element ends its rule and
    /// whatever follows is decided by the caller's set, as for every alternative of construction.
    /// </summary>
    public static readonly BitSet FOLLOW_operatorConstruction_in_construction102 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_beginEndConstruction_in_construction109 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_variablesDefinitionConstruction_in_construction116 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 4201856 is 2^22 + 2^12 + 2^11 + 2^10 + 2^8 + 2^7, so after the labels the statement may
    /// continue with ID, KEYRETURN, KEYBREAK, KEYCONTINUE, KEYGOTO or ENDOPERATOR.
    /// </summary>
    public static readonly BitSet FOLLOW_labels_in_operatorConstruction138 = new BitSet(new ulong[]{4201856UL});
    /// <summary>
    /// 192 is 2^6 + 2^7: after a simple operator comes either KEY_IF with an expression, or
    /// ENDOPERATOR directly.
    /// </summary>
    public static readonly BitSet FOLLOW_simpleOperator_in_operatorConstruction143 = new BitSet(new ulong[]{192UL});
    /// <summary>
    /// The start set of expression, which recurs wherever an expression is next. The first word,
    /// 33538048 = 2^25 - 2^14, sets bits 14 to 24, KEYNEW through KEYNOT. The second word,
    /// 648518346341351424 = 2^59 + 2^56, adds types 123 '?' and 120 '('. These are the only tokens
    /// this set lets begin an expression.
    /// </summary>
    public static readonly BitSet FOLLOW_KEY_IF_in_operatorConstruction146 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_operatorConstruction148 = new BitSet(new ulong[]{128UL});
    public static readonly BitSet FOLLOW_ENDOPERATOR_in_operatorConstruction154 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// Near-total set: the first word is 2^64 - 142, every bit except 0, 2, 3 and 7, and the second
    /// word 2^63 - 1 sets types 64 to 126. So after a token matched in unknownConstruction the next
    /// may be any real token, or &lt;EOR&gt;, but not ENDOPERATOR (type 7).
    /// </summary>
    public static readonly BitSet FOLLOW_set_in_unknownConstruction180 = new BitSet(new ulong[]{18446744073709551474UL, 9223372036854775807UL});
    public static readonly BitSet FOLLOW_assignment_in_simpleOperator196 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_memberAccess_in_simpleOperator203 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 512 is 2^9, LABEL: KEYGOTO must be followed by a label token.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYGOTO_in_simpleOperator210 = new BitSet(new ulong[]{512UL});
    public static readonly BitSet FOLLOW_LABEL_in_simpleOperator212 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYCONTINUE_in_simpleOperator219 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYBREAK_in_simpleOperator226 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// KEYRETURN followed by the expression start set is the form with a value;
    /// FOLLOW_KEYRETURN_in_simpleOperator244 is the bare form that ends its rule.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYRETURN_in_simpleOperator233 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_simpleOperator237 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYRETURN_in_simpleOperator244 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// Bit 2^55 of the second word is type 119, ':', so a LABEL inside labels must be followed by a
    /// colon. After the colon comes another LABEL (512) in the recursive form, or the end of the
    /// rule for the last label.
    /// </summary>
    public static readonly BitSet FOLLOW_LABEL_in_labels261 = new BitSet(new ulong[]{0UL, 36028797018963968UL});
    public static readonly BitSet FOLLOW_119_in_labels265 = new BitSet(new ulong[]{512UL});
    public static readonly BitSet FOLLOW_labels_in_labels269 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_LABEL_in_labels276 = new BitSet(new ulong[]{0UL, 36028797018963968UL});
    public static readonly BitSet FOLLOW_119_in_labels280 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 8192 is 2^13, EQUALITY: the member access on the left of an assignment must be followed by
    /// it, and the same set recurs after the loop variable of forConstruction.
    /// </summary>
    public static readonly BitSet FOLLOW_memberAccess_in_assignment295 = new BitSet(new ulong[]{8192UL});
    public static readonly BitSet FOLLOW_EQUALITY_in_assignment297 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_assignment299 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 8355840 sets bits 15 to 22, INT through ID, and the second word 2^59 adds '?'. Bits 14, 23
    /// and 24 are clear, so after a unary operator this set admits neither KEYNEW nor another unary
    /// operator.
    /// </summary>
    public static readonly BitSet FOLLOW_unaryOperator_in_expression316 = new BitSet(new ulong[]{8355840UL, 576460752303423488UL});
    public static readonly BitSet FOLLOW_simpleExpression_in_expression318 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 511713280 is 61 × 2^23 + 2^13, bits 13, 23, 25, 26, 27 and 28: EQUALITY, PLUSMINUSOPERATOR,
    /// BINARYONLYOPERATOR, SLASH, KEYAND and KEYOR. KEYNOT (24) is not in this set.
    /// </summary>
    public static readonly BitSet FOLLOW_simpleExpression_in_expression327 = new BitSet(new ulong[]{511713280UL});
    public static readonly BitSet FOLLOW_binaryOperator_in_expression329 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_expression333 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_simpleExpression_in_expression342 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// Types 120 and 121 are '(' and ')', bits 2^56 and 2^57 of the second word: the parenthesised
    /// expression must be closed by ')'.
    /// </summary>
    public static readonly BitSet FOLLOW_120_in_expression353 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_expression357 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_expression361 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_newObject_in_expression370 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_conditionExpression_in_simpleExpression386 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_constant_in_simpleExpression393 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_dictionaryConstant_in_simpleExpression400 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_memberAccess_in_simpleExpression407 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// After KEYNEW comes either ID (2^22) starting a member access, or '(' directly. The three
    /// newObject forms differ in whether the name, the parenthesised parameters, or both are
    /// present.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYNEW_in_newObject423 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_memberAccess_in_newObject425 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_newObject429 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_parameters_in_newObject431 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_newObject435 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYNEW_in_newObject442 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_newObject446 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_parameters_in_newObject448 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_newObject452 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYNEW_in_newObject459 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_memberAccess_in_newObject461 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_set_in_constant479 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 4358144 is 2^22 + 2^17 + 2^15: after KEYDICT the set element may be ID, STRING or INT.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYDICT_in_dictionaryConstant506 = new BitSet(new ulong[]{4358144UL});
    public static readonly BitSet FOLLOW_set_in_dictionaryConstant510 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_set_in_unaryOperator533 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_set_in_binaryOperator554 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 2^58 in the second word is ',' (type 122): in the recursive form of parameters an expression
    /// is followed by a comma. The single-expression form (FOLLOW_expression_in_parameters594) ends
    /// the rule.
    /// </summary>
    public static readonly BitSet FOLLOW_expression_in_parameters581 = new BitSet(new ulong[]{0UL, 288230376151711744UL});
    public static readonly BitSet FOLLOW_122_in_parameters583 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_parameters_in_parameters587 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_expression_in_parameters594 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// conditionExpression opens with '?' (123) then '(' and reads three expressions, the first two
    /// each followed by ',' and the last by ')'.
    /// </summary>
    public static readonly BitSet FOLLOW_123_in_conditionExpression611 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_conditionExpression615 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_conditionExpression619 = new BitSet(new ulong[]{0UL, 288230376151711744UL});
    public static readonly BitSet FOLLOW_122_in_conditionExpression621 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_conditionExpression625 = new BitSet(new ulong[]{0UL, 288230376151711744UL});
    public static readonly BitSet FOLLOW_122_in_conditionExpression627 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_conditionExpression631 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_conditionExpression635 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// memberNameAccess has two forms: '[' (124) expression ']' (125, bit 2^61), or '.' (126)
    /// followed by ID.
    /// </summary>
    public static readonly BitSet FOLLOW_124_in_memberNameAccess654 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_memberNameAccess656 = new BitSet(new ulong[]{0UL, 2305843009213693952UL});
    public static readonly BitSet FOLLOW_125_in_memberNameAccess660 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_126_in_memberNameAccess669 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_ID_in_memberNameAccess671 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// methodCallComponent has two forms: memberNameAccess with empty parentheses, or with
    /// parameters between them.
    /// </summary>
    public static readonly BitSet FOLLOW_memberNameAccess_in_methodCallComponent686 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_methodCallComponent690 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_methodCallComponent694 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_memberNameAccess_in_methodCallComponent701 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_methodCallComponent705 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_parameters_in_methodCallComponent707 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_methodCallComponent711 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// methodCall mirrors that pair with an ID in place of memberNameAccess.
    /// </summary>
    public static readonly BitSet FOLLOW_ID_in_methodCall726 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_methodCall730 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_methodCall734 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_ID_in_methodCall741 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_methodCall745 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_parameters_in_methodCall747 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_methodCall751 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 5764607523034234880 is 2^62 + 2^60, types 126 '.' and 124 '[': the chain continues into
    /// another memberAccessList only with one of these two tokens, otherwise the element is the
    /// last and ends the rule.
    /// </summary>
    public static readonly BitSet FOLLOW_methodCallComponent_in_memberAccessList766 = new BitSet(new ulong[]{0UL, 5764607523034234880UL});
    public static readonly BitSet FOLLOW_memberAccessList_in_memberAccessList770 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_memberNameAccess_in_memberAccessList777 = new BitSet(new ulong[]{0UL, 5764607523034234880UL});
    public static readonly BitSet FOLLOW_memberAccessList_in_memberAccessList781 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_methodCallComponent_in_memberAccessList788 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_memberNameAccess_in_memberAccessList795 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// memberAccess begins with a methodCall or a plain ID, each either followed by the list above
    /// or standing alone.
    /// </summary>
    public static readonly BitSet FOLLOW_methodCall_in_memberAccess812 = new BitSet(new ulong[]{0UL, 5764607523034234880UL});
    public static readonly BitSet FOLLOW_memberAccessList_in_memberAccess814 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_ID_in_memberAccess821 = new BitSet(new ulong[]{0UL, 5764607523034234880UL});
    public static readonly BitSet FOLLOW_memberAccessList_in_memberAccess823 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_methodCall_in_memberAccess830 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_ID_in_memberAccess837 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// Each alternative of beginEndConstruction is one sub-construction or a lone BACKSLASH, and
    /// each ends the rule.
    /// </summary>
    public static readonly BitSet FOLLOW_tryConstruction_in_beginEndConstruction853 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_ifConstruction_in_beginEndConstruction860 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_whileConstruction_in_beginEndConstruction867 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_foreachConstruction_in_beginEndConstruction874 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_forConstruction_in_beginEndConstruction881 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_endCycleConstruction_in_beginEndConstruction888 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_BACKSLASH_in_beginEndConstruction895 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// KEYTRY and KEYEXCEPT stand alone and end the rule, while KEYENDTRY must be followed by
    /// ENDOPERATOR (128 = 2^7).
    /// </summary>
    public static readonly BitSet FOLLOW_KEYTRY_in_tryConstruction912 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYEXCEPT_in_tryConstruction919 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYENDTRY_in_tryConstruction926 = new BitSet(new ulong[]{128UL});
    public static readonly BitSet FOLLOW_ENDOPERATOR_in_tryConstruction928 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// ifConstruction has three KEYIF forms that differ only in what comes after the expression:
    /// KEYTHEN (2^34), OPENSLASH (2^35), or nothing.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYIF_in_ifConstruction945 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_ifConstruction947 = new BitSet(new ulong[]{17179869184UL});
    public static readonly BitSet FOLLOW_KEYTHEN_in_ifConstruction949 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYIF_in_ifConstruction956 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_ifConstruction958 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_ifConstruction960 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYIF_in_ifConstruction967 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_ifConstruction969 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// KEYELSIF repeats the same three endings as KEYIF.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYELSIF_in_ifConstruction976 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_ifConstruction978 = new BitSet(new ulong[]{17179869184UL});
    public static readonly BitSet FOLLOW_KEYTHEN_in_ifConstruction980 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYELSIF_in_ifConstruction987 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_ifConstruction989 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_ifConstruction991 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYELSIF_in_ifConstruction998 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_ifConstruction1000 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// KEYELSE is followed by OPENSLASH or stands alone; KEYENDIF must be followed by ENDOPERATOR.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYELSE_in_ifConstruction1007 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_ifConstruction1009 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYELSE_in_ifConstruction1016 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYENDIF_in_ifConstruction1023 = new BitSet(new ulong[]{128UL});
    public static readonly BitSet FOLLOW_ENDOPERATOR_in_ifConstruction1025 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// After the loop condition of whileConstruction this form expects KEYDO, 1099511627776 = 2^40.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYWHILE_in_whileConstruction1042 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_whileConstruction1044 = new BitSet(new ulong[]{1099511627776UL});
    public static readonly BitSet FOLLOW_KEYDO_in_whileConstruction1049 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYWHILE_in_whileConstruction1060 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    /// <summary>
    /// 34359738370 is 2^35 + 2, OPENSLASH or &lt;EOR&gt;, so in this while form the OPENSLASH after
    /// the condition is optional. The matching foreach and for sets hold OPENSLASH alone.
    /// </summary>
    public static readonly BitSet FOLLOW_expression_in_whileConstruction1062 = new BitSet(new ulong[]{34359738370UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_whileConstruction1067 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYWHILE_in_whileConstruction1079 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_whileConstruction1081 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// 4398046511104 is 2^42 (KEYEACH), 4194304 is ID, 8796093022208 is 2^43 (KEYIN):
    /// foreachConstruction must read KEYFOR, KEYEACH, ID and KEYIN before its expression. Its three
    /// forms end with KEYDO, OPENSLASH, or nothing.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYFOR_in_foreachConstruction1101 = new BitSet(new ulong[]{4398046511104UL});
    public static readonly BitSet FOLLOW_KEYEACH_in_foreachConstruction1103 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_ID_in_foreachConstruction1105 = new BitSet(new ulong[]{8796093022208UL});
    public static readonly BitSet FOLLOW_KEYIN_in_foreachConstruction1107 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_foreachConstruction1109 = new BitSet(new ulong[]{1099511627776UL});
    public static readonly BitSet FOLLOW_KEYDO_in_foreachConstruction1114 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYFOR_in_foreachConstruction1125 = new BitSet(new ulong[]{4398046511104UL});
    public static readonly BitSet FOLLOW_KEYEACH_in_foreachConstruction1127 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_ID_in_foreachConstruction1129 = new BitSet(new ulong[]{8796093022208UL});
    public static readonly BitSet FOLLOW_KEYIN_in_foreachConstruction1131 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_foreachConstruction1133 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_foreachConstruction1138 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYFOR_in_foreachConstruction1149 = new BitSet(new ulong[]{4398046511104UL});
    public static readonly BitSet FOLLOW_KEYEACH_in_foreachConstruction1151 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_ID_in_foreachConstruction1153 = new BitSet(new ulong[]{8796093022208UL});
    public static readonly BitSet FOLLOW_KEYIN_in_foreachConstruction1155 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_foreachConstruction1157 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// The set after KEYFOR is ID here but KEYEACH in foreachConstruction. forConstruction then
    /// reads EQUALITY, a start expression, KEYTO (17592186044416 = 2^44), an end expression and
    /// KEYDO, OPENSLASH or nothing.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYFOR_in_forConstruction1177 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_memberAccess_in_forConstruction1179 = new BitSet(new ulong[]{8192UL});
    public static readonly BitSet FOLLOW_EQUALITY_in_forConstruction1181 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_forConstruction1185 = new BitSet(new ulong[]{17592186044416UL});
    public static readonly BitSet FOLLOW_KEYTO_in_forConstruction1187 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_forConstruction1191 = new BitSet(new ulong[]{1099511627776UL});
    public static readonly BitSet FOLLOW_KEYDO_in_forConstruction1196 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYFOR_in_forConstruction1207 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_memberAccess_in_forConstruction1209 = new BitSet(new ulong[]{8192UL});
    public static readonly BitSet FOLLOW_EQUALITY_in_forConstruction1211 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_forConstruction1215 = new BitSet(new ulong[]{17592186044416UL});
    public static readonly BitSet FOLLOW_KEYTO_in_forConstruction1217 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_forConstruction1221 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_forConstruction1226 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYFOR_in_forConstruction1237 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_memberAccess_in_forConstruction1239 = new BitSet(new ulong[]{8192UL});
    public static readonly BitSet FOLLOW_EQUALITY_in_forConstruction1241 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_forConstruction1245 = new BitSet(new ulong[]{17592186044416UL});
    public static readonly BitSet FOLLOW_KEYTO_in_forConstruction1247 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_forConstruction1251 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// KEYENDDO, KEYENDFUNCTION and KEYENDPROCEDURE must each be followed by ENDOPERATOR.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYENDDO_in_endCycleConstruction1272 = new BitSet(new ulong[]{128UL});
    public static readonly BitSet FOLLOW_ENDOPERATOR_in_endCycleConstruction1274 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYENDFUNCTION_in_endMethodConstruction1294 = new BitSet(new ulong[]{128UL});
    public static readonly BitSet FOLLOW_ENDOPERATOR_in_endMethodConstruction1296 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYENDPROCEDURE_in_endMethodConstruction1303 = new BitSet(new ulong[]{128UL});
    public static readonly BitSet FOLLOW_ENDOPERATOR_in_endMethodConstruction1305 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// namesList is IDs separated by ',' (2^58 in the second word), the last ID ending the rule;
    /// KEYVAR then a namesList must close with ENDOPERATOR.
    /// </summary>
    public static readonly BitSet FOLLOW_ID_in_namesList1322 = new BitSet(new ulong[]{0UL, 288230376151711744UL});
    public static readonly BitSet FOLLOW_122_in_namesList1324 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_namesList_in_namesList1328 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_ID_in_namesList1335 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYVAR_in_variablesDefinitionConstruction1351 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_namesList_in_variablesDefinitionConstruction1353 = new BitSet(new ulong[]{128UL});
    public static readonly BitSet FOLLOW_ENDOPERATOR_in_variablesDefinitionConstruction1355 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// The sets below serve the synpred fragments, which ANTLR 3 uses when backtracking tries an
    /// alternative speculatively before committing. Each holds the same words as the rule element
    /// its name points to; here synpred7_L9 and synpred8_L9 match the assignment and memberAccess
    /// alternatives of simpleOperator.
    /// </summary>
    public static readonly BitSet FOLLOW_assignment_in_synpred7_L9196 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_memberAccess_in_synpred8_L9203 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred12_L9 is KEYRETURN with an expression, the same two sets as the valued return form.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYRETURN_in_synpred12_L9233 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred12_L9237 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred15_L9 repeats the simpleExpression, binaryOperator, expression sequence of
    /// expression, including the operator set 511713280.
    /// </summary>
    public static readonly BitSet FOLLOW_simpleExpression_in_synpred15_L9327 = new BitSet(new ulong[]{511713280UL});
    public static readonly BitSet FOLLOW_binaryOperator_in_synpred15_L9329 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred15_L9333 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_simpleExpression_in_synpred16_L9342 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred21_L9 and synpred22_L9 cover the two parenthesised newObject forms, with and without
    /// a member access before '('.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYNEW_in_synpred21_L9423 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_memberAccess_in_synpred21_L9425 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_synpred21_L9429 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_parameters_in_synpred21_L9431 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_synpred21_L9435 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYNEW_in_synpred22_L9442 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_synpred22_L9446 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_parameters_in_synpred22_L9448 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_synpred22_L9452 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred36_L9 is the recursive, comma-separated form of parameters.
    /// </summary>
    public static readonly BitSet FOLLOW_expression_in_synpred36_L9581 = new BitSet(new ulong[]{0UL, 288230376151711744UL});
    public static readonly BitSet FOLLOW_122_in_synpred36_L9583 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_parameters_in_synpred36_L9587 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred38_L9 is the empty-parentheses form of methodCallComponent.
    /// </summary>
    public static readonly BitSet FOLLOW_memberNameAccess_in_synpred38_L9686 = new BitSet(new ulong[]{0UL, 72057594037927936UL});
    public static readonly BitSet FOLLOW_120_in_synpred38_L9690 = new BitSet(new ulong[]{0UL, 144115188075855872UL});
    public static readonly BitSet FOLLOW_121_in_synpred38_L9694 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred40_L9 to synpred45_L9 mirror the memberAccessList and memberAccess alternatives, with
    /// 5764607523034234880 wherever '.' or '[' may continue the chain.
    /// </summary>
    public static readonly BitSet FOLLOW_methodCallComponent_in_synpred40_L9766 = new BitSet(new ulong[]{0UL, 5764607523034234880UL});
    public static readonly BitSet FOLLOW_memberAccessList_in_synpred40_L9770 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_memberNameAccess_in_synpred41_L9777 = new BitSet(new ulong[]{0UL, 5764607523034234880UL});
    public static readonly BitSet FOLLOW_memberAccessList_in_synpred41_L9781 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_methodCallComponent_in_synpred42_L9788 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_methodCall_in_synpred43_L9812 = new BitSet(new ulong[]{0UL, 5764607523034234880UL});
    public static readonly BitSet FOLLOW_memberAccessList_in_synpred43_L9814 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_ID_in_synpred44_L9821 = new BitSet(new ulong[]{0UL, 5764607523034234880UL});
    public static readonly BitSet FOLLOW_memberAccessList_in_synpred44_L9823 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_methodCall_in_synpred45_L9830 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred54_L9 to synpred61_L9 mirror the KEYIF, KEYELSIF and KEYELSE forms of ifConstruction
    /// in the same order.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYIF_in_synpred54_L9945 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred54_L9947 = new BitSet(new ulong[]{17179869184UL});
    public static readonly BitSet FOLLOW_KEYTHEN_in_synpred54_L9949 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYIF_in_synpred55_L9956 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred55_L9958 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_synpred55_L9960 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYIF_in_synpred56_L9967 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred56_L9969 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYELSIF_in_synpred57_L9976 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred57_L9978 = new BitSet(new ulong[]{17179869184UL});
    public static readonly BitSet FOLLOW_KEYTHEN_in_synpred57_L9980 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYELSIF_in_synpred58_L9987 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred58_L9989 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_synpred58_L9991 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYELSIF_in_synpred59_L9998 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred59_L91000 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYELSE_in_synpred60_L91007 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_synpred60_L91009 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYELSE_in_synpred61_L91016 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred62_L9 and synpred65_L9 are the KEYDO and OPENSLASH while forms. synpred65_L9 keeps
    /// &lt;EOR&gt; beside OPENSLASH after the expression, like
    /// FOLLOW_expression_in_whileConstruction1062.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYWHILE_in_synpred62_L91042 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred62_L91044 = new BitSet(new ulong[]{1099511627776UL});
    public static readonly BitSet FOLLOW_KEYDO_in_synpred62_L91049 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYWHILE_in_synpred65_L91060 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred65_L91062 = new BitSet(new ulong[]{34359738370UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_synpred65_L91067 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred66_L9 and synpred67_L9 are the foreach forms ending in KEYDO and OPENSLASH, with the
    /// full KEYFOR, KEYEACH, ID, KEYIN prefix.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYFOR_in_synpred66_L91101 = new BitSet(new ulong[]{4398046511104UL});
    public static readonly BitSet FOLLOW_KEYEACH_in_synpred66_L91103 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_ID_in_synpred66_L91105 = new BitSet(new ulong[]{8796093022208UL});
    public static readonly BitSet FOLLOW_KEYIN_in_synpred66_L91107 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred66_L91109 = new BitSet(new ulong[]{1099511627776UL});
    public static readonly BitSet FOLLOW_KEYDO_in_synpred66_L91114 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYFOR_in_synpred67_L91125 = new BitSet(new ulong[]{4398046511104UL});
    public static readonly BitSet FOLLOW_KEYEACH_in_synpred67_L91127 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_ID_in_synpred67_L91129 = new BitSet(new ulong[]{8796093022208UL});
    public static readonly BitSet FOLLOW_KEYIN_in_synpred67_L91131 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred67_L91133 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_synpred67_L91138 = new BitSet(new ulong[]{2UL});
    /// <summary>
    /// synpred68_L9 and synpred69_L9 are the KEYDO and OPENSLASH forms of forConstruction, each
    /// with the KEYFOR, member access, EQUALITY, expression, KEYTO, expression sequence.
    /// </summary>
    public static readonly BitSet FOLLOW_KEYFOR_in_synpred68_L91177 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_memberAccess_in_synpred68_L91179 = new BitSet(new ulong[]{8192UL});
    public static readonly BitSet FOLLOW_EQUALITY_in_synpred68_L91181 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred68_L91185 = new BitSet(new ulong[]{17592186044416UL});
    public static readonly BitSet FOLLOW_KEYTO_in_synpred68_L91187 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred68_L91191 = new BitSet(new ulong[]{1099511627776UL});
    public static readonly BitSet FOLLOW_KEYDO_in_synpred68_L91196 = new BitSet(new ulong[]{2UL});
    public static readonly BitSet FOLLOW_KEYFOR_in_synpred69_L91207 = new BitSet(new ulong[]{4194304UL});
    public static readonly BitSet FOLLOW_memberAccess_in_synpred69_L91209 = new BitSet(new ulong[]{8192UL});
    public static readonly BitSet FOLLOW_EQUALITY_in_synpred69_L91211 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred69_L91215 = new BitSet(new ulong[]{17592186044416UL});
    public static readonly BitSet FOLLOW_KEYTO_in_synpred69_L91217 = new BitSet(new ulong[]{33538048UL, 648518346341351424UL});
    public static readonly BitSet FOLLOW_expression_in_synpred69_L91221 = new BitSet(new ulong[]{34359738368UL});
    public static readonly BitSet FOLLOW_OPENSLASH_in_synpred69_L91226 = new BitSet(new ulong[]{2UL});

}
}
