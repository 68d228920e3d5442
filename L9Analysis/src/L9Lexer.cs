/*
 * Tokenizes a character stream on top of the ANTLR 3 runtime Lexer. mTokens, which the base lexer
 * calls once per token, asks the dfa53 prediction table which of 56 token rules fits the coming
 * code points and calls that rule. The rule consumes characters through Match, MatchRange, Consume
 * and the one-character helper methods, then writes its token type and channel into the shared
 * state. BINARYONLYOPERATOR and FLOAT use their own tables, dfa1 and dfa44, to choose among their
 * forms. The public int constants serve both as token types and as the raw code point values the
 * matching code compares against the input. Every constructor runs InitializeCyclicDFAs before any
 * token can be read.
 */
using Antlr.Runtime;

namespace  L9Analysis 
{
/// <summary>
/// The rule methods fall into two groups. Token rules end by writing state.type and state.channel.
/// Helper rules only consume characters and leave the state alone, so they run only when called
/// from inside another rule: EXPONENT, HEX_DIGIT, ESC_SEQ, OCTAL_ESC, UNICODE_ESC, LETTER, and the
/// methods named after letters with or without a trailing underscore.
/// </summary>
public class L9Lexer : Lexer {
    /// <summary>
    /// Every constant below does double duty: token rules store it in state.type as the token's
    /// kind, and the matching code compares its value directly with code points from the input. For
    /// example D_ (75) is read only as one of the two code points mK accepts. Renumbering a
    /// constant therefore changes which characters are recognized, not only the token ids the
    /// parser sees.
    /// </summary>
    public const int D_ = 75;
    public const int EXPONENT = 100;
    public const int KEYGOTO = 8;
    public const int Hard_ = 116;
    public const int KEYDICT = 21;
    public const int LETTER = 99;
    public const int KEYENDFUNCTION = 46;
    public const int OCTAL_ESC = 105;
    public const int U_ = 98;
    public const int KEYBREAK = 11;
    /// <summary>
    /// -1 is the value ICharStream.LA returns past the end of the input; mENDOPERATOR matches it so
    /// that end of input can stand in for a terminating character.
    /// </summary>
    public const int EOF = -1;
    public const int L_ = 54;
    public const int KEYENDIF = 38;
    public const int E_ = 63;
    public const int BINARYONLYOPERATOR = 25;
    public const int Ya_ = 90;
    public const int T_ = 66;
    public const int COMMENT = 101;
    public const int M_ = 96;
    public const int D = 49;
    public const int E = 65;
    public const int F = 68;
    public const int G = 79;
    public const int KEYOR = 28;
    public const int A = 57;
    public const int F_ = 97;
    public const int B = 81;
    public const int C = 51;
    public const int L = 69;
    public const int M = 108;
    public const int N = 58;
    public const int O = 60;
    public const int H = 87;
    public const int Soft_ = 72;
    public const int I = 50;
    public const int J = 107;
    public const int K = 82;
    public const int U = 64;
    public const int T = 52;
    public const int W = 76;
    public const int V = 95;
    public const int Q = 109;
    public const int INT = 15;
    public const int P = 93;
    public const int S = 70;
    public const int KEYEXECUTE = 94;
    public const int KEYWHILE = 39;
    public const int R = 61;
    public const int KEYIF = 33;
    public const int Y = 91;
    public const int KEYENDPROCEDURE = 47;
    public const int X = 92;
    public const int Sh_ = 114;
    public const int Z = 110;
    public const int N_ = 62;
    /// <summary>
    /// T__119 through T__126 have values equal to their numeric suffixes. They are the token types
    /// produced by mTokens alternatives 1 to 8, and their values also serve as code points in
    /// several character tests.
    /// </summary>
    public const int T__126 = 126;
    public const int T__125 = 125;
    public const int KEYIN = 43;
    public const int KEYRETURN = 12;
    public const int WS = 102;
    public const int G_ = 88;
    public const int KEYELSE = 37;
    public const int V_ = 56;
    public const int O_ = 55;
    public const int KEYTHEN = 34;
    public const int BACKSLASH = 29;
    public const int EQUALITY = 13;
    public const int Y_ = 77;
    public const int KEYENDDO = 45;
    public const int Shc_ = 115;
    public const int OPENSLASH = 35;
    public const int KEYEXCEPT = 31;
    public const int T__119 = 119;
    public const int KEY_IF = 6;
    public const int KEYVAR = 48;
    public const int T__124 = 124;
    public const int T__123 = 123;
    public const int T__122 = 122;
    public const int T__121 = 121;
    public const int H_ = 113;
    public const int FLOAT = 16;
    public const int T__120 = 120;
    public const int Zh_ = 71;
    public const int ID = 22;
    public const int BRACKETS = 4;
    public const int ESC_SEQ = 106;
    public const int SLASH = 26;
    public const int KEYTRY = 30;
    public const int KEYCONTINUE = 10;
    public const int KEYAND = 27;
    public const int A_ = 67;
    public const int KEYTRUE = 18;
    public const int KEYELSIF = 36;
    public const int I_ = 59;
    public const int KEYEACH = 42;
    public const int KEYFOR = 41;
    public const int P_ = 73;
    public const int EXPRESSION = 5;
    public const int Ii_ = 78;
    public const int KEYNOT = 24;
    public const int KEYDO = 40;
    public const int Yu_ = 84;
    public const int KEYENDTRY = 32;
    public const int KEYRAISE = 86;
    public const int B_ = 111;
    public const int UNICODE_ESC = 104;
    public const int HEX_DIGIT = 103;
    public const int KEYTO = 44;
    public const int PLUSMINUSOPERATOR = 23;
    public const int S_ = 53;
    public const int Ea_ = 117;
    public const int Z_ = 80;
    public const int KEYNEW = 14;
    public const int LABEL = 9;
    public const int C_ = 89;
    public const int K_ = 83;
    public const int Yo_ = 112;
    public const int OTHERSYMBOL = 118;
    public const int KEYUNDEFINED = 20;
    public const int ENDOPERATOR = 7;
    public const int Ch_ = 85;
    public const int R_ = 74;
    public const int STRING = 17;
    public const int KEYFALSE = 19;

    /// <summary>
    /// Prediction objects created by InitializeCyclicDFAs. dfa1 picks among the seven
    /// BINARYONLYOPERATOR forms, dfa44 among the three FLOAT forms and dfa53 among all 56 token
    /// rules in mTokens. They stay null until that method runs, so any rule that calls Predict
    /// before then would throw.
    /// </summary>
    protected DFA1 dfa1;
    protected DFA44 dfa44;
    protected DFA53 dfa53;

	/// <summary>
	/// Takes the sting out of single-code-point mismatches: when base.Match reports that the next
	/// code point is not c by throwing MismatchedTokenException, the exception is caught and
	/// dropped. The calling rule then goes on to its next step and still sets its token type.
	/// Exceptions of other types, and the MismatchedSetException and NoViableAltException thrown
	/// directly by the rules, are not affected.
	/// </summary>
	public override void Match(int c) 
	{
    	try
    	{
        	base.Match(c);
    	}
    	catch (Antlr.Runtime.MismatchedTokenException ) 
    	{
		}
	}

	/// <summary>
	/// Same handling for multi-code-point literals, used by the two-character forms of
	/// BINARYONLYOPERATOR and the opening of COMMENT. A mismatch partway through is dropped, and
	/// the rule continues from whatever input position the base method left.
	/// </summary>
	public override void Match(string s) 
	{
    	try
    	{
        	base.Match(s);
    	}
    	catch (Antlr.Runtime.MismatchedTokenException ) 
    	{
		}
	}

    /// <summary>
    /// Builds the three prediction objects but attaches no character stream, so the instance cannot
    /// produce tokens until the base lexer has been given an input.
    /// </summary>
    public L9Lexer() 
    {
		InitializeCyclicDFAs();
    }
    /// <summary>
    /// Forwards the stream to the two-argument constructor with a null shared state; that
    /// constructor also builds the prediction objects.
    /// </summary>
    public L9Lexer(ICharStream input)
		: this(input, null) {
    }
    /// <summary>
    /// The base call stores the stream and state first. InitializeCyclicDFAs must come after it,
    /// because the DFA objects keep a reference to this recognizer.
    /// </summary>
    public L9Lexer(ICharStream input, RecognizerSharedState state)
		: base(input, state) {
		// The DFA tables they point to are static readonly fields, already unpacked when the class
		// was initialized, so each construction creates only three small wrapper objects.
		InitializeCyclicDFAs(); 
    }
    
    /// <summary>
    /// Grammar file name reported to the runtime; no matching code in this class reads it.
    /// </summary>
    override public string GrammarFileName {
    	get { return "D:\\tmp\\L9.g";} 
    }

    // $ANTLR start "T__119"
    public void mT__119()
    {
    		// Every token rule keeps its token type and channel in locals and copies them into
    		// state at the end. Channel 0 is the default channel; COMMENT and WS change the local
    		// to 99 before the copy.
    		int _type = T__119;
    		int _channel = 0;
    		{
    		 	// N is 58, so this rule accepts exactly the single code point 58. If the input
    		 	// differs, the Match override drops the error and the rule still ends with T__119
    		 	// as its type.
    		 	Match(N);
    		}
    
        	// The base lexer reads state.type and state.channel after mTokens returns. A nested
        	// rule call, such as mID from mLABEL, writes them too, so the outer rule's own
        	// assignment has to come last to win.
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "T__119"

    // $ANTLR start "T__120"
    public void mT__120()
    {
    		int _type = T__120;
    		int _channel = 0;
    		{
    		 	// KEYDO is 40 here, so T__120 is the single code point 40; nothing links it to the
    		 	// mKEYDO rule.
    		 	Match(KEYDO);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "T__120"

    // $ANTLR start "T__121"
    public void mT__121()
    {
    		int _type = T__121;
    		int _channel = 0;
    		{
    			// KEYFOR's value, 41, is the only code point this rule accepts.
    			Match(KEYFOR);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "T__121"

    // $ANTLR start "T__122"
    public void mT__122()
    {
    		int _type = T__122;
    		int _channel = 0;
    		{
    			// KEYTO's value, 44, is the single code point of T__122.
    			Match(KEYTO);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "T__122"

    // $ANTLR start "T__123"
    public void mT__123()
    {
    		int _type = T__123;
    		int _channel = 0;
    		{
    			// E_ is 63; T__123 consists of that one code point.
    			Match(E_);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "T__123"

    // $ANTLR start "T__124"
    public void mT__124()
    {
    		int _type = T__124;
    		int _channel = 0;
    		{
    			// Y is 91, the single code point of T__124.
    			Match(Y);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "T__124"

    // $ANTLR start "T__125"
    public void mT__125()
    {
    		int _type = T__125;
    		int _channel = 0;
    		{
    			// P is 93, the single code point of T__125.
    			Match(P);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "T__125"

    // $ANTLR start "T__126"
    public void mT__126()
    {
    		int _type = T__126;
    		int _channel = 0;
    		{
    		 	// KEYENDFUNCTION is 46, so T__126 is the lone code point 46. The same value
    		 	// separates the digit runs in FLOAT form 1 and begins FLOAT form 2, so dfa53 must
    		 	// look past it to choose between this rule and FLOAT.
    		 	Match(KEYENDFUNCTION);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "T__126"

    // $ANTLR start "PLUSMINUSOPERATOR"
    public void mPLUSMINUSOPERATOR()
    {
    		int _type = PLUSMINUSOPERATOR;
    		int _channel = 0;
    		{
    		// Accepts one code point, 43 (KEYIN) or 45 (KEYENDDO). The same pair is the optional
    		// sign inside mEXPONENT.
    		if ( (input.LA(1)==KEYIN||input.LA(1)==KEYENDDO) ) 
    		{
    		input.Consume();
    
    		}
    		else 
    		{
    		    // Any other code point is reported with MismatchedSetException. Recover runs
    		    // before the throw so that the base lexer's recovery happens first, and unlike
    		    // Match this path is not intercepted by any override.
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "PLUSMINUSOPERATOR"

    // $ANTLR start "BINARYONLYOPERATOR"
    public void mBINARYONLYOPERATOR()
    {
    		int _type = BINARYONLYOPERATOR;
    		int _channel = 0;
    		// The initial 7 is always replaced by dfa1.Predict, which decides from the coming code
    		// points before anything is consumed.
    		int alt1 = 7;
    		alt1 = dfa1.Predict(input);
    		switch (alt1) 
    		{
    		    // Cases 1 to 4 consume one code point each: 42 (KEYEACH), 37 (KEYELSE), 60 (O) and
    		    // 62 (N_).
    		    case 1 :
    		        {
    		        	Match(KEYEACH);
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	Match(KEYELSE);
    		        }
    		        break;
    		    case 3 :
    		        {
    		        	Match(O);
    		        }
    		        break;
    		    case 4 :
    		        {
    		        	Match(N_);
    		        }
    		        break;
    		    case 5 :
    		        {
    		        	// Cases 5 to 7 are two-character literals matched through the string
    		        	// overload. dfa1 separates them from the one-code-point cases by looking
    		        	// past the first code point, so case numbers here must stay in step with
    		        	// DFA1_acceptS.
    		        	Match("<>");
    		        }
    		        break;
    		    case 6 :
    		        {
    		        	Match("<=");
    		        }
    		        break;
    		    case 7 :
    		        {
    		        	Match(">=");
    		        }
    		        break;
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "BINARYONLYOPERATOR"

    // $ANTLR start "EQUALITY"
    public void mEQUALITY()
    {
    		int _type = EQUALITY;
    		int _channel = 0;
    		{
    		 	// R is 61; EQUALITY is that single code point.
    		 	Match(R);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "EQUALITY"

    // $ANTLR start "KEYDICT"
    public void mKEYDICT()
    {
    		int _type = KEYDICT;
    		int _channel = 0;
		// Keyword rules decide from the first code point only. Each alternative is selected by
		// exactly the two values its first letter method accepts: 68 or 100 for mD, and 1057 or
		// 1089 for mS_. The test and the method that follows it therefore always agree.
		int alt2 = 2;
		int LA2_0 = input.LA(1);
		
		if ( (LA2_0 == F || LA2_0 == EXPONENT) )
		{
		    alt2 = 1;
		}
		else if ( (LA2_0 == 1057 || LA2_0 == 1089) ) 
		{
		    alt2 = 2;
		}
		else 
		{
		    // Any other first code point throws NoViableAltException at once, without Recover. The
		    // arguments give 2 as this decision's number and 0 as the state.
		    NoViableAltException nvae_d2s0 =
		        new NoViableAltException("", 2, 0, input);
		
		    throw nvae_d2s0;
		}
		switch (alt2) 
		{
		    case 1 :
		        {
		        	// Only the first code point is checked in advance. A wrong later code point
		        	// makes that letter method throw MismatchedSetException partway through, after
		        	// the earlier letters have already been consumed.
		        	mD(); 
		        	mI(); 
		        	mC(); 
		        	mT(); 
		        }
		        break;
		    case 2 :
		        {
		        	// The second spelling uses the underscore methods, whose code point pairs all
		        	// lie inside the 1025 to 1105 set that mID also accepts, so dfa53 has to
		        	// separate keyword from identifier.
		        	mS_(); 
		        	mL_(); 
		        	mO_(); 
		        	mV_(); 
		        }
		        break;
		}
		 
			state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYDICT"

    // $ANTLR start "KEYAND"
    public void mKEYAND()
    {
    		int _type = KEYAND;
    		int _channel = 0;
		// 65 or 97 (E, F_) selects the three-letter spelling; 1048 or 1080 selects the spelling
		// matched by mI_ alone.
		int alt3 = 2;
		int LA3_0 = input.LA(1);
		
		if ( (LA3_0 == E || LA3_0 == F_) )
		{
		    alt3 = 1;
		}
		else if ( (LA3_0 == 1048 || LA3_0 == 1080) ) 
		{
		    alt3 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d3s0 =
		        new NoViableAltException("", 3, 0, input);
		
		    throw nvae_d3s0;
		}
		switch (alt3) 
		{
		    case 1 :
		        {
		        	mA(); 
		        	mN(); 
		        	mD(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Only one code point is consumed here, so a KEYAND token can be a single
		        	// character long. mKEYIN's second spelling also begins with mI_, so dfa53 must
		        	// look at the following code point to choose between the two rules.
		        	mI_(); 
		        }
		        break;
		}
		 
			state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYAND"

    // $ANTLR start "KEYOR"
    public void mKEYOR()
    {
    		int _type = KEYOR;
    		int _channel = 0;
		// 79 or 111 (G, B_), mO's pair, leads to mO then mR; 1048 or 1080 leads to mI_, mL_, mI_.
		// For the input 79, 82, mO takes 79, mR takes 82 (K) and the token is KEYOR.
		int alt4 = 2;
		int LA4_0 = input.LA(1);
		
		if ( (LA4_0 == G || LA4_0 == B_) )
		{
		    alt4 = 1;
		}
		else if ( (LA4_0 == 1048 || LA4_0 == 1080) ) 
		{
		    alt4 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d4s0 =
		        new NoViableAltException("", 4, 0, input);
		
		    throw nvae_d4s0;
		}
		switch (alt4) 
		{
		    case 1 :
		        {
		        	mO(); 
		        	mR(); 
		        }
		        break;
		    case 2 :
		        {
		        	// The first and third letters both use mI_, each call consuming its own code
		        	// point.
		        	mI_(); 
		        	mL_(); 
		        	mI_(); 
		        }
		        break;
		}
		 
			state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYOR"

    // $ANTLR start "KEYNOT"
    public void mKEYNOT()
    {
    		int _type = KEYNOT;
    		int _channel = 0;
    		// This test is the same as the one in mKEYNEW: 78/110, or 1053/1085. The two rules
    		// cannot be told apart here, so the choice between them is left to dfa53 in mTokens,
    		// which reads further ahead.
    		int alt5 = 2;
    		int LA5_0 = input.LA(1);
    		
    		if ( (LA5_0 == Ii_ || LA5_0 == Z) )
    		{
    		    alt5 = 1;
    		}
    		else if ( (LA5_0 == 1053 || LA5_0 == 1085) ) 
    		{
    		    alt5 = 2;
    		}
    		else 
    		{
    		    NoViableAltException nvae_d5s0 =
    		        new NoViableAltException("", 5, 0, input);
    		
    		    throw nvae_d5s0;
    		}
    		switch (alt5) 
    		{
    		    case 1 :
    		        {
    		        	mN(); 
    		        	mO(); 
    		        	mT(); 
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	// Two letters, mN_ then mE_; mKEYNEW's second spelling also starts with
    		        	// mN_, so the two diverge at the second code point.
    		        	mN_(); 
    		        	mE_(); 
    		        }
    		        break;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYNOT"

    // $ANTLR start "KEYTRUE"
    public void mKEYTRUE()
    {
    		int _type = KEYTRUE;
    		int _channel = 0;
		// Yu_ (84) or Hard_ (116) is mT's pair. KEYTHEN, KEYTO and KEYTRY test the same pair, so
		// this check only confirms the branch that mTokens already chose.
		int alt6 = 2;
		int LA6_0 = input.LA(1);
		
		if ( (LA6_0 == Yu_ || LA6_0 == Hard_) )
		{
		    alt6 = 1;
		}
		else if ( (LA6_0 == 1048 || LA6_0 == 1080) ) 
		{
		    alt6 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d6s0 =
		        new NoViableAltException("", 6, 0, input);
		
		    throw nvae_d6s0;
		}
		switch (alt6) 
		{
		    case 1 :
		        {
		        	mT(); 
		        	mR(); 
		        	mU(); 
		        	mE(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Six letters, with mI_ at the first and fourth positions; each call consumes
		        	// a separate code point.
		        	mI_(); 
		        	mS_(); 
		        	mT_(); 
		        	mI_(); 
		        	mN_(); 
		        	mA_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYTRUE"

    // $ANTLR start "KEYFALSE"
    public void mKEYFALSE()
    {
    		int _type = KEYFALSE;
    		int _channel = 0;
		// 70 or 102 (S, WS) is mF's pair, the same test as in mKEYFOR; the second branch starts
		// with mL_'s pair 1051/1083.
		int alt7 = 2;
		int LA7_0 = input.LA(1);
		
		if ( (LA7_0 == S || LA7_0 == WS) )
		{
		    alt7 = 1;
		}
		else if ( (LA7_0 == 1051 || LA7_0 == 1083) ) 
		{
		    alt7 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d7s0 =
		        new NoViableAltException("", 7, 0, input);
		
		    throw nvae_d7s0;
		}
		switch (alt7) 
		{
		    case 1 :
		        {
		        	// Five letters, mF, mA, mL, mS, mE; a mismatch at any position throws after
		        	// the earlier ones were consumed.
		        	mF(); 
		        	mA(); 
		        	mL(); 
		        	mS(); 
		        	mE(); 
		        }
		        break;
		    case 2 :
		        {
		        	mL_(); 
		        	mO_(); 
		        	mZh_(); 
		        	mSoft_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYFALSE"

    // $ANTLR start "KEYUNDEFINED"
    public void mKEYUNDEFINED()
    {
    		int _type = KEYUNDEFINED;
    		int _channel = 0;
		int alt8 = 2;
		int LA8_0 = input.LA(1);
		
		// 85 or 117 (Ch_, Ea_), mU's pair, starts the nine-letter spelling; 1053 or 1085 starts
		// the twelve-letter one through mN_.
		if ( (LA8_0 == Ch_ || LA8_0 == Ea_) )
		{
		    alt8 = 1;
		}
		else if ( (LA8_0 == 1053 || LA8_0 == 1085) ) 
		{
		    alt8 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d8s0 =
		        new NoViableAltException("", 8, 0, input);
		
		    throw nvae_d8s0;
		}
		switch (alt8) 
		{
		    case 1 :
		        {
		        	mU(); 
		        	mN(); 
		        	mD(); 
		        	mE(); 
		        	mF(); 
		        	mI(); 
		        	mN(); 
		        	mE(); 
		        	mD(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Twelve fixed letter calls; mE_ appears four times and mN_, mO_ twice each,
		        	// and every call checks one code point against its own pair.
		        	mN_(); 
		        	mE_(); 
		        	mO_(); 
		        	mP_(); 
		        	mR_(); 
		        	mE_(); 
		        	mD_(); 
		        	mE_(); 
		        	mL_(); 
		        	mE_(); 
		        	mN_(); 
		        	mO_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYUNDEFINED"

    // $ANTLR start "KEYNEW"
    public void mKEYNEW()
    {
    	 	int _type = KEYNEW;
    		int _channel = 0;
		int alt9 = 2;
		int LA9_0 = input.LA(1);
		
		// Same decision as mKEYNOT: 78/110 selects mN, mE, mW, and 1053/1085 selects mN_, mO_,
		// mV_, mY_, mIi_.
		if ( (LA9_0 == Ii_ || LA9_0 == Z) )
		{
		    alt9 = 1;
		}
		else if ( (LA9_0 == 1053 || LA9_0 == 1085) ) 
		{
		    alt9 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d9s0 =
		        new NoViableAltException("", 9, 0, input);
		
		    throw nvae_d9s0;
		}
		switch (alt9) 
		{
		    case 1 :
		        {
		        	mN(); 
		        	mE(); 
		        	// mW's pair is 87 (H) and 119 (T__119).
		        	mW(); 
		        }
		        break;
		    case 2 :
		        {
		        	mN_(); 
		        	mO_(); 
		        	mV_(); 
		        	mY_(); 
		        	mIi_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYNEW"

    // $ANTLR start "KEY_IF"
    public void mKEY_IF()
    {
    		int _type = KEY_IF;
    		int _channel = 0;
		// The only keyword rule that reads two code points ahead. The first must be V (95). The
		// second picks the branch: 73/105, mI's pair, gives the short form, and 1045/1077, mE_'s
		// pair, gives the longer one.
		int alt10 = 2;
		
		if ( (input.LA(1) == V) )
		{
		    int LA10_1 = input.LA(2);
		    
		    if ( (LA10_1 == 1045 || LA10_1 == 1077) )
		    {
		        alt10 = 2;
		    }
		    else if ( (LA10_1 == P_ || LA10_1 == OCTAL_ESC) ) 
		    {
		        alt10 = 1;
		    }
		    else 
		    {
		        // Reached when the first code point is 95 but the second fits neither branch;
		        // state 1 in the exception marks that position.
		        NoViableAltException nvae_d10s1 =
		            new NoViableAltException("", 10, 1, input);
		    
		        throw nvae_d10s1;
		    }
		}
		else 
		{
		    // Reached when the first code point is not 95 at all.
		    NoViableAltException nvae_d10s0 =
		        new NoViableAltException("", 10, 0, input);
		
		    throw nvae_d10s0;
		}
		switch (alt10) 
		{
		    case 1 :
		        {
		        	// Both branches match 95 again through the override; the test above has
		        	// already made sure it is there. The rest repeats mKEYIF's two spellings after
		        	// this leading code point.
		        	Match(V);
		        	mI(); 
		        	mF(); 
		        }
		        break;
		    case 2 :
		        {
		        	Match(V);
		        	mE_(); 
		        	mS_(); 
		        	mL_(); 
		        	mI_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEY_IF"

    // $ANTLR start "KEYGOTO"
    public void mKEYGOTO()
    {
    		int _type = KEYGOTO;
    		int _channel = 0;
    		int alt11 = 2;
    		int LA11_0 = input.LA(1);
    		
    		// 71 or 103 (Zh_, HEX_DIGIT) are the values mG accepts; 1055/1087 leads to the
    		// seven-letter spelling beginning with mP_.
    		if ( (LA11_0 == Zh_ || LA11_0 == HEX_DIGIT) )
    		{
    		    alt11 = 1;
    		}
    		else if ( (LA11_0 == 1055 || LA11_0 == 1087) ) 
    		{
    		    alt11 = 2;
    		}
    		else 
    		{
    		    // The decision number is given as KEYBREAK, whose value 11 is this rule's
    		    // decision. The later keyword rules do the same with other constants of matching
    		    // value, such as KEYRETURN (12), EQUALITY (13) and KEYNEW (14).
    		    NoViableAltException nvae_d11s0 =
    		        new NoViableAltException("", KEYBREAK, 0, input);
    		
    		    throw nvae_d11s0;
    		}
    		switch (alt11) 
    		{
    		    case 1 :
    		        {
    		        	mG(); 
    		        	mO(); 
    		        	mT(); 
    		        	// mO is called twice, and each call accepts 79 or 111 independently.
    		        	mO(); 
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	mP_(); 
    		        	mE_(); 
    		        	mR_(); 
    		        	mE_(); 
    		        	mIi_(); 
    		        	mT_(); 
    		        	mI_(); 
    		        }
    		        break;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYGOTO"

    // $ANTLR start "KEYRETURN"
    public void mKEYRETURN()
    {
    		int _type = KEYRETURN;
    		int _channel = 0;
		int alt12 = 2;
		int LA12_0 = input.LA(1);
		
		// Same first-code-point test as mKEYRAISE (82/114, or 1042/1074); which of the two runs is
		// decided by dfa53.
		if ( (LA12_0 == K || LA12_0 == Sh_) )
		{
		    alt12 = 1;
		}
		else if ( (LA12_0 == 1042 || LA12_0 == 1074) ) 
		{
		    alt12 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d12s0 =
		        new NoViableAltException("", KEYRETURN, 0, input);
		
		    throw nvae_d12s0;
		}
		switch (alt12) 
		{
		    case 1 :
		        {
		        	mR(); 
		        	mE(); 
		        	mT(); 
		        	mU(); 
		        	mR(); 
		        	mN(); 
		        }
		        break;
		    case 2 :
		        {
		        	// The second spelling calls mV_ at both the first and the fourth positions.
		        	mV_(); 
		        	mO_(); 
		        	mZ_(); 
		        	mV_(); 
		        	mR_(); 
		        	mA_(); 
		        	mT_(); 
		        }
		        break;
		}
    		
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYRETURN"

    // $ANTLR start "KEYCONTINUE"
    public void mKEYCONTINUE()
    {
    		int _type = KEYCONTINUE;
    		int _channel = 0;
		int alt13 = 2;
		int LA13_0 = input.LA(1);
		
		// A_ (67) and LETTER (99) form mC's pair. The second branch starts with mP_, like KEYGOTO,
		// KEYBREAK, KEYTO, KEYWHILE, KEYTRY and KEYVAR, which all test 1055/1087.
		if ( (LA13_0 == A_ || LA13_0 == LETTER) )
		{
		    alt13 = 1;
		}
		else if ( (LA13_0 == 1055 || LA13_0 == 1087) ) 
		{
		    alt13 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d13s0 =
		        new NoViableAltException("", EQUALITY, 0, input);
		
		    throw nvae_d13s0;
		}
		switch (alt13) 
		{
		    case 1 :
		        {
		        	// Eight Latin letters with mN at the third and sixth positions.
		        	mC(); 
		        	mO(); 
		        	mN(); 
		        	mT(); 
		        	mI(); 
		        	mN(); 
		        	mU(); 
		        	mE(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Ten letter calls ending in mSoft_, whose pair is 1068/1100.
		        	mP_(); 
		        	mR_(); 
		        	mO_(); 
		        	mD_(); 
		        	mO_(); 
		        	mL_(); 
		        	mZh_(); 
		        	mI_(); 
		        	mT_(); 
		        	mSoft_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYCONTINUE"

    // $ANTLR start "KEYBREAK"
    public void mKEYBREAK()
    {
    		int _type = KEYBREAK;
    		int _channel = 0;
		int alt14 = 2;
		int LA14_0 = input.LA(1);
		
		// T_ (66) and U_ (98) form mB's pair; the exception's decision 14 is passed as KEYNEW.
		if ( (LA14_0 == T_ || LA14_0 == U_) )
		{
		    alt14 = 1;
		}
		else if ( (LA14_0 == 1055 || LA14_0 == 1087) ) 
		{
		    alt14 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d14s0 =
		        new NoViableAltException("", KEYNEW, 0, input);
		
		    throw nvae_d14s0;
		}
		switch (alt14) 
		{
		    case 1 :
		        {
		        	// Five letters, mB, mR, mE, mA, mK; mK's pair is 75/107.
		        	mB(); 
		        	mR(); 
		        	mE(); 
		        	mA(); 
		        	mK(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Eight letters ending in mSoft_; the first two match mKEYCONTINUE's second
		        	// spelling, so the rules diverge at the third code point.
		        	mP_(); 
		        	mR_(); 
		        	mE_(); 
		        	mR_(); 
		        	mV_(); 
		        	mA_(); 
		        	mT_(); 
		        	mSoft_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYBREAK"

    // $ANTLR start "KEYRAISE"
    public void mKEYRAISE()
    {
    		int _type = KEYRAISE;
    		int _channel = 0;
		int alt15 = 2;
		int LA15_0 = input.LA(1);
		
		// Same test as mKEYRETURN; this rule runs only when dfa53 predicted alternative 25, so the
		// check mostly confirms that choice.
		if ( (LA15_0 == K || LA15_0 == Sh_) )
		{
		    alt15 = 1;
		}
		else if ( (LA15_0 == 1042 || LA15_0 == 1074) ) 
		{
		    alt15 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d15s0 =
		        new NoViableAltException("", INT, 0, input);
		
		    throw nvae_d15s0;
		}
		switch (alt15) 
		{
		    case 1 :
		        {
		        	// Five Latin letters; the first, mR, is also the first letter of mKEYRETURN's
		        	// Latin spelling.
		        	mR(); 
		        	mA(); 
		        	mI(); 
		        	mS(); 
		        	mE(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Seventeen letter calls, the longest spelling in the lexer. Its last ten
		        	// letters are exactly the second spelling of KEYEXCEPT, and a partial word
		        	// stops with an exception wherever it diverges.
		        	mV_(); 
		        	mY_(); 
		        	mZ_(); 
		        	mV_(); 
		        	mA_(); 
		        	mT_(); 
		        	mSoft_(); 
		        	mI_(); 
		        	mS_(); 
		        	mK_(); 
		        	mL_(); 
		        	mYu_(); 
		        	mCh_(); 
		        	mE_(); 
		        	mN_(); 
		        	mI_(); 
		        	mE_(); 
		        }
		        break;
		}
    		
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYRAISE"

    // $ANTLR start "KEYIF"
    public void mKEYIF()
    {
    		int _type = KEYIF;
    		int _channel = 0;
    		int alt16 = 2;
    		int LA16_0 = input.LA(1);
    		
    		// 73/105 (mI's pair) selects the two-letter form and 1045/1077 the four-letter form;
    		// mKEY_IF reaches the same spellings after a leading 95.
    		if ( (LA16_0 == P_ || LA16_0 == OCTAL_ESC) )
    		{
    		    alt16 = 1;
    		}
    		else if ( (LA16_0 == 1045 || LA16_0 == 1077) ) 
    		{
    		    alt16 = 2;
    		}
    		else 
    		{
    		    NoViableAltException nvae_d16s0 =
    		        new NoViableAltException("", FLOAT, 0, input);
    		
    		    throw nvae_d16s0;
    		}
    		switch (alt16) 
    		{
    		    case 1 :
    		        {
    		        	// mI then mF. mKEYIN's Latin form also begins with mI, so the two stay
    		        	// undecided until the second code point.
    		        	mI(); 
    		        	mF(); 
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	mE_(); 
    		        	mS_(); 
    		        	mL_(); 
    		        	mI_(); 
    		        }
    		        break;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYIF"

    // $ANTLR start "KEYTHEN"
    public void mKEYTHEN()
    {
    		int _type = KEYTHEN;
    		int _channel = 0;
		int alt17 = 2;
		int LA17_0 = input.LA(1);
		
		// Branch 2 is selected by 1058/1090, mT_'s pair, which no other keyword rule uses as its
		// first test.
		if ( (LA17_0 == Yu_ || LA17_0 == Hard_) )
		{
		    alt17 = 1;
		}
		else if ( (LA17_0 == 1058 || LA17_0 == 1090) ) 
		{
		    alt17 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d17s0 =
		        new NoViableAltException("", STRING, 0, input);
		
		    throw nvae_d17s0;
		}
		switch (alt17) 
		{
		    case 1 :
		        {
		        	// mT, mH, mE, mN; mH's pair is 72/104.
		        	mT(); 
		        	mH(); 
		        	mE(); 
		        	mN(); 
		        }
		        break;
		    case 2 :
		        {
		        	mT_(); 
		        	mO_(); 
		        	mG_(); 
		        	mD_(); 
		        	mA_(); 
		        }
		        break;
		}
    			
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYTHEN"

    // $ANTLR start "KEYELSIF"
    public void mKEYELSIF()
    {
    		int _type = KEYELSIF;
    		int _channel = 0;
		int alt18 = 2;
		int LA18_0 = input.LA(1);
		
		// 69/101 (L, COMMENT), mE's pair, is shared with KEYENDIF, KEYELSE, KEYEACH, KEYENDDO,
		// KEYEXCEPT, KEYENDTRY, KEYEXECUTE, KEYENDFUNCTION and KEYENDPROCEDURE, so this test alone
		// never separates them.
		if ( (LA18_0 == L || LA18_0 == COMMENT) )
		{
		    alt18 = 1;
		}
		else if ( (LA18_0 == 1048 || LA18_0 == 1080) ) 
		{
		    alt18 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d18s0 =
		        new NoViableAltException("", KEYTRUE, 0, input);
		
		    throw nvae_d18s0;
		}
		switch (alt18) 
		{
		    case 1 :
		        {
		        	// Five letters whose first three equal mKEYELSE's Latin spelling; the fourth
		        	// code point decides between the two rules.
		        	mE(); 
		        	mL(); 
		        	mS(); 
		        	mI(); 
		        	mF(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Nine letters whose first five repeat mKEYELSE's second spelling (mI_, mN_,
		        	// mA_, mCh_, mE_), so dfa53 must look past the fifth code point to prefer
		        	// KEYELSIF.
		        	mI_(); 
		        	mN_(); 
		        	mA_(); 
		        	mCh_(); 
		        	mE_(); 
		        	mE_(); 
		        	mS_(); 
		        	mL_(); 
		        	mI_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYELSIF"

    // $ANTLR start "KEYENDIF"
    public void mKEYENDIF()
    {
    		int _type = KEYENDIF;
    		int _channel = 0;
		int alt19 = 2;
		int LA19_0 = input.LA(1);
		
		// 69/101 for the Latin form; 1050/1082, mK_'s pair, for the other. KEYEACH, KEYENDDO,
		// KEYENDTRY, KEYENDFUNCTION and KEYENDPROCEDURE start their second spelling with the same
		// pair.
		if ( (LA19_0 == L || LA19_0 == COMMENT) )
		{
		    alt19 = 1;
		}
		else if ( (LA19_0 == 1050 || LA19_0 == 1082) ) 
		{
		    alt19 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d19s0 =
		        new NoViableAltException("", KEYFALSE, 0, input);
		
		    throw nvae_d19s0;
		}
		switch (alt19) 
		{
		    case 1 :
		        {
		        	// mE, mN, mD is a three-letter start shared with the Latin spellings of
		        	// KEYENDDO, KEYENDTRY, KEYENDFUNCTION and KEYENDPROCEDURE.
		        	mE(); 
		        	mN(); 
		        	mD(); 
		        	mI(); 
		        	mF(); 
		        }
		        break;
		    case 2 :
		        {
		        	// mK_, mO_, mN_, mE_, mC_ is a five-letter prefix shared with the second
		        	// spellings of KEYENDDO, KEYENDTRY, KEYENDFUNCTION and KEYENDPROCEDURE.
		        	mK_(); 
		        	mO_(); 
		        	mN_(); 
		        	mE_(); 
		        	mC_(); 
		        	mE_(); 
		        	mS_(); 
		        	mL_(); 
		        	mI_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYENDIF"

    // $ANTLR start "KEYELSE"
    public void mKEYELSE()
    {
    		int _type = KEYELSE;
    		int _channel = 0;
    		int alt20 = 2;
    		int LA20_0 = input.LA(1);
    		
    		// Shares both first-code-point pairs, 69/101 and 1048/1080, with mKEYELSIF and
    		// mKEYEXCEPT.
    		if ( (LA20_0 == L || LA20_0 == COMMENT) )
    		{
    		    alt20 = 1;
    		}
    		else if ( (LA20_0 == 1048 || LA20_0 == 1080) ) 
    		{
    		    alt20 = 2;
    		}
    		else 
    		{
    		    NoViableAltException nvae_d20s0 =
    		        new NoViableAltException("", KEYUNDEFINED, 0, input);
    		
    		    throw nvae_d20s0;
    		}
    		switch (alt20) 
    		{
    		    case 1 :
    		        {
    		        	mE(); 
    		        	mL(); 
    		        	mS(); 
    		        	mE(); 
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	// Five letters, which are also the first five of KEYELSIF's second
    		        	// spelling.
    		        	mI_(); 
    		        	mN_(); 
    		        	mA_(); 
    		        	mCh_(); 
    		        	mE_(); 
    		        }
    		        break;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYELSE"

    // $ANTLR start "KEYFOR"
    public void mKEYFOR()
    {
    		int _type = KEYFOR;
    		int _channel = 0;
		int alt21 = 2;
		int LA21_0 = input.LA(1);
		
		// 70/102 leads to mF, mO, mR; 1044/1076, mD_'s pair, leads to three letters ending in mYa_
		// (1071/1103).
		if ( (LA21_0 == S || LA21_0 == WS) )
		{
		    alt21 = 1;
		}
		else if ( (LA21_0 == 1044 || LA21_0 == 1076) ) 
		{
		    alt21 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d21s0 =
		        new NoViableAltException("", KEYDICT, 0, input);
		
		    throw nvae_d21s0;
		}
		switch (alt21) 
		{
		    case 1 :
		        {
		        	// The same three Latin letters in this order, for either value of each pair.
		        	mF(); 
		        	mO(); 
		        	mR(); 
		        }
		        break;
		    case 2 :
		        {
		        	mD_(); 
		        	mL_(); 
		        	mYa_(); 
		        }
		        break;
		}
    			
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYFOR"

    // $ANTLR start "KEYEACH"
    public void mKEYEACH()
    {
    		int _type = KEYEACH;
    		int _channel = 0;
		int alt22 = 2;
		int LA22_0 = input.LA(1);
		
		// Decision 22 is passed as ID, whose value is 22.
		if ( (LA22_0 == L || LA22_0 == COMMENT) )
		{
		    alt22 = 1;
		}
		else if ( (LA22_0 == 1050 || LA22_0 == 1082) ) 
		{
		    alt22 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d22s0 =
		        new NoViableAltException("", ID, 0, input);
		
		    throw nvae_d22s0;
		}
		switch (alt22) 
		{
		    case 1 :
		        {
		        	// Four letters; the second, mA, is the only letter of this spelling not shared
		        	// with KEYEXCEPT's or KEYEXECUTE's first letter mE.
		        	mE(); 
		        	mA(); 
		        	mC(); 
		        	mH(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Seven letters, with mO_ at the fifth and seventh positions.
		        	mK_(); 
		        	mA_(); 
		        	mZh_(); 
		        	mD_(); 
		        	mO_(); 
		        	mG_(); 
		        	mO_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYEACH"

    // $ANTLR start "KEYIN"
    public void mKEYIN()
    {
    		int _type = KEYIN;
    		int _channel = 0;
		int alt23 = 2;
		int LA23_0 = input.LA(1);
		
		// 73/105 or 1048/1080. Both spellings are two code points long, and the first code point
		// of each also starts KEYIF or KEYAND, so a single code point never settles the rule.
		if ( (LA23_0 == P_ || LA23_0 == OCTAL_ESC) )
		{
		    alt23 = 1;
		}
		else if ( (LA23_0 == 1048 || LA23_0 == 1080) ) 
		{
		    alt23 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d23s0 =
		        new NoViableAltException("", PLUSMINUSOPERATOR, 0, input);
		
		    throw nvae_d23s0;
		}
		switch (alt23) 
		{
		    case 1 :
		        {
		        	mI(); 
		        	mN(); 
		        }
		        break;
		    case 2 :
		        {
		        	// mI_ followed by mZ_ (1047/1079); mKEYAND's second spelling is mI_ alone.
		        	mI_(); 
		        	mZ_(); 
		        }
		        break;
		}
    			
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYIN"

    // $ANTLR start "KEYTO"
    public void mKEYTO()
    {
    		int _type = KEYTO;
    		int _channel = 0;
		int alt24 = 2;
		int LA24_0 = input.LA(1);
		
		// 84/116 leads to mT, mO, the same first letter as KEYTRUE, KEYTHEN and KEYTRY; 1055/1087
		// leads to mP_, mO_.
		if ( (LA24_0 == Yu_ || LA24_0 == Hard_) )
		{
		    alt24 = 1;
		}
		else if ( (LA24_0 == 1055 || LA24_0 == 1087) ) 
		{
		    alt24 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d24s0 =
		        new NoViableAltException("", KEYNOT, 0, input);
		
		    throw nvae_d24s0;
		}
		switch (alt24) 
		{
		    case 1 :
		        {
		        	mT(); 
		        	mO(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Two letters; mKEYTRY's second spelling also starts mP_, mO_ and goes on, so
		        	// dfa53 has to see its third code point.
		        	mP_(); 
		        	mO_(); 
		        }
		        break;
		}
    			
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYTO"

    // $ANTLR start "KEYWHILE"
    public void mKEYWHILE()
    {
    		int _type = KEYWHILE;
    		int _channel = 0;
    		int alt25 = 2;
    		int LA25_0 = input.LA(1);
    		
    		// mW's pair is H (87) and T__119 (119); decision 25 is passed as BINARYONLYOPERATOR.
    		if ( (LA25_0 == H || LA25_0 == T__119) )
    		{
    		    alt25 = 1;
    		}
    		else if ( (LA25_0 == 1055 || LA25_0 == 1087) ) 
    		{
    		    alt25 = 2;
    		}
    		else 
    		{
    		    NoViableAltException nvae_d25s0 =
    		        new NoViableAltException("", BINARYONLYOPERATOR, 0, input);
    		
    		    throw nvae_d25s0;
    		}
    		switch (alt25) 
    		{
    		    case 1 :
    		        {
    		        	mW(); 
    		        	mH(); 
    		        	mI(); 
    		        	mL(); 
    		        	mE(); 
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	// Four letters, mP_, mO_, mK_, mA_.
    		        	mP_(); 
    		        	mO_(); 
    		        	mK_(); 
    		        	mA_(); 
    		        }
    		        break;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYWHILE"

    // $ANTLR start "KEYDO"
    public void mKEYDO()
    {
    		int _type = KEYDO;
    		int _channel = 0;
    		int alt26 = 2;
    		int LA26_0 = input.LA(1);
    		
    		// 68/100 is shared with mKEYDICT's Latin branch; 1062/1094, mC_'s pair, is this rule's
    		// own second test.
    		if ( (LA26_0 == F || LA26_0 == EXPONENT) )
    		{
    		    alt26 = 1;
    		}
    		else if ( (LA26_0 == 1062 || LA26_0 == 1094) ) 
    		{
    		    alt26 = 2;
    		}
    		else 
    		{
    		    NoViableAltException nvae_d26s0 =
    		        new NoViableAltException("", SLASH, 0, input);
    		
    		    throw nvae_d26s0;
    		}
    		switch (alt26) 
    		{
    		    case 1 :
    		        {
    		        	// Two letters, mD then mO; KEYDICT's Latin spelling also starts with mD,
    		        	// so the second code point decides.
    		        	mD(); 
    		        	mO(); 
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	// Four letters starting with mC_, the only keyword whose second spelling
    		        	// begins with that pair.
    		        	mC_(); 
    		        	mI_(); 
    		        	mK_(); 
    		        	mL_(); 
    		        }
    		        break;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYDO"

    // $ANTLR start "KEYENDDO"
    public void mKEYENDDO()
    {
    		int _type = KEYENDDO;
    		int _channel = 0;
		int alt27 = 2;
		int LA27_0 = input.LA(1);
		
		// 69/101 or 1050/1082, the pairs used by all the end keywords.
		if ( (LA27_0 == L || LA27_0 == COMMENT) )
		{
		    alt27 = 1;
		}
		else if ( (LA27_0 == 1050 || LA27_0 == 1082) ) 
		{
		    alt27 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d27s0 =
		        new NoViableAltException("", KEYAND, 0, input);
		
		    throw nvae_d27s0;
		}
		switch (alt27) 
		{
		    case 1 :
		        {
		        	// Five Latin letters with mD at the third and fourth positions.
		        	mE(); 
		        	mN(); 
		        	mD(); 
		        	mD(); 
		        	mO(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Ten letters with mC_ doubled at the fifth and sixth positions, right after
		        	// the shared five-letter prefix.
		        	mK_(); 
		        	mO_(); 
		        	mN_(); 
		        	mE_(); 
		        	mC_(); 
		        	mC_(); 
		        	mI_(); 
		        	mK_(); 
		        	mL_(); 
		        	mA_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYENDDO"

    // $ANTLR start "KEYTRY"
    public void mKEYTRY()
    {
    		int _type = KEYTRY;
    		int _channel = 0;
		int alt28 = 2;
		int LA28_0 = input.LA(1);
		
		// 84/116 or 1055/1087; decision 28 is passed as KEYOR.
		if ( (LA28_0 == Yu_ || LA28_0 == Hard_) )
		{
		    alt28 = 1;
		}
		else if ( (LA28_0 == 1055 || LA28_0 == 1087) ) 
		{
		    alt28 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d28s0 =
		        new NoViableAltException("", KEYOR, 0, input);
		
		    throw nvae_d28s0;
		}
		switch (alt28) 
		{
		    case 1 :
		        {
		        	// Three letters, mT, mR, mY; mY's pair is 89/121.
		        	mT(); 
		        	mR(); 
		        	mY(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Seven letters, with mP_ at the first and third positions.
		        	mP_(); 
		        	mO_(); 
		        	mP_(); 
		        	mY_(); 
		        	mT_(); 
		        	mK_(); 
		        	mA_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYTRY"

    // $ANTLR start "KEYEXCEPT"
    public void mKEYEXCEPT()
    {
    		int _type = KEYEXCEPT;
    		int _channel = 0;
		int alt29 = 2;
		int LA29_0 = input.LA(1);
		
		// Shares both tests with mKEYELSE and mKEYELSIF, so only dfa53's longer look-ahead
		// separates the three.
		if ( (LA29_0 == L || LA29_0 == COMMENT) )
		{
		    alt29 = 1;
		}
		else if ( (LA29_0 == 1048 || LA29_0 == 1080) ) 
		{
		    alt29 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d29s0 =
		        new NoViableAltException("", BACKSLASH, 0, input);
		
		    throw nvae_d29s0;
		}
		switch (alt29) 
		{
		    case 1 :
		        {
		        	// Six letters with mX second; mKEYEXECUTE also begins mE, mX, so the two
		        	// diverge at the third code point.
		        	mE(); 
		        	mX(); 
		        	mC(); 
		        	mE(); 
		        	mP(); 
		        	mT(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Ten letters identical to the last ten of KEYRAISE's second spelling.
		        	mI_(); 
		        	mS_(); 
		        	mK_(); 
		        	mL_(); 
		        	mYu_(); 
		        	mCh_(); 
		        	mE_(); 
		        	mN_(); 
		        	mI_(); 
		        	mE_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYEXCEPT"

    // $ANTLR start "KEYENDTRY"
    public void mKEYENDTRY()
    {
    		int _type = KEYENDTRY;
    		int _channel = 0;
		int alt30 = 2;
		int LA30_0 = input.LA(1);
		
		// 69/101 or 1050/1082, the same tests as KEYENDIF, KEYENDDO and the other end keywords.
		if ( (LA30_0 == L || LA30_0 == COMMENT) )
		{
		    alt30 = 1;
		}
		else if ( (LA30_0 == 1050 || LA30_0 == 1082) ) 
		{
		    alt30 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d30s0 =
		        new NoViableAltException("", KEYTRY, 0, input);
		
		    throw nvae_d30s0;
		}
		switch (alt30) 
		{
		    case 1 :
		        {
		        	// mE, mN, mD followed by the three letters of KEYTRY's Latin spelling.
		        	mE(); 
		        	mN(); 
		        	mD(); 
		        	mT(); 
		        	mR(); 
		        	mY(); 
		        }
		        break;
		    case 2 :
		        {
		        	// The shared five-letter prefix, then seven letters that repeat KEYTRY's
		        	// second spelling except for the last, which is mI_ here and mA_ there.
		        	mK_(); 
		        	mO_(); 
		        	mN_(); 
		        	mE_(); 
		        	mC_(); 
		        	mP_(); 
		        	mO_(); 
		        	mP_(); 
		        	mY_(); 
		        	mT_(); 
		        	mK_(); 
		        	mI_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYENDTRY"

    // $ANTLR start "KEYEXECUTE"
    public void mKEYEXECUTE()
    {
    		int _type = KEYEXECUTE;
    		int _channel = 0;
		int alt31 = 2;
		int LA31_0 = input.LA(1);
		
		// 69/101 for the Latin form; 1042/1074, mV_'s pair, for the other, the same second test as
		// KEYRETURN and KEYRAISE.
		if ( (LA31_0 == L || LA31_0 == COMMENT) )
		{
		    alt31 = 1;
		}
		else if ( (LA31_0 == 1042 || LA31_0 == 1074) ) 
		{
		    alt31 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d31s0 =
		        new NoViableAltException("", KEYEXCEPT, 0, input);
		
		    throw nvae_d31s0;
		}
		switch (alt31) 
		{
		    case 1 :
		        {
		        	// Seven letters, with mE at the first, third and last positions.
		        	mE(); 
		        	mX(); 
		        	mE(); 
		        	mC(); 
		        	mU(); 
		        	mT(); 
		        	mE(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Nine letters ending in mSoft_.
		        	mV_(); 
		        	mY_(); 
		        	mP_(); 
		        	mO_(); 
		        	mL_(); 
		        	mN_(); 
		        	mI_(); 
		        	mT_(); 
		        	mSoft_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYEXECUTE"

    // $ANTLR start "KEYVAR"
    public void mKEYVAR()
    {
    		int _type = KEYVAR;
    		int _channel = 0;
		int alt32 = 2;
		int LA32_0 = input.LA(1);
		
		// mV's pair is KEYRAISE (86) and OTHERSYMBOL (118); both constants are read only for their
		// values.
		if ( (LA32_0 == KEYRAISE || LA32_0 == OTHERSYMBOL) )
		{
		    alt32 = 1;
		}
		else if ( (LA32_0 == 1055 || LA32_0 == 1087) ) 
		{
		    alt32 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d32s0 =
		        new NoViableAltException("", KEYENDTRY, 0, input);
		
		    throw nvae_d32s0;
		}
		switch (alt32) 
		{
		    case 1 :
		        {
		        	// Three letters, mV, mA, mR.
		        	mV(); 
		        	mA(); 
		        	mR(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Five letters; the first four repeat the start of KEYGOTO's second spelling
		        	// (mP_, mE_, mR_, mE_), so the fifth code point decides.
		        	mP_(); 
		        	mE_(); 
		        	mR_(); 
		        	mE_(); 
		        	mM_(); 
		        }
		        break;
		}
    			
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYVAR"

    // $ANTLR start "KEYENDFUNCTION"
    public void mKEYENDFUNCTION()
    {
    		int _type = KEYENDFUNCTION;
    		int _channel = 0;
		int alt33 = 2;
		int LA33_0 = input.LA(1);
		
		// Decision 33 is passed as KEYIF; the tests are the end-keyword pairs 69/101 and
		// 1050/1082.
		if ( (LA33_0 == L || LA33_0 == COMMENT) )
		{
		    alt33 = 1;
		}
		else if ( (LA33_0 == 1050 || LA33_0 == 1082) ) 
		{
		    alt33 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d33s0 =
		        new NoViableAltException("", KEYIF, 0, input);
		
		    throw nvae_d33s0;
		}
		switch (alt33) 
		{
		    case 1 :
		        {
		        	// Eleven Latin letters: mE, mN, mD followed by eight more; mN appears three
		        	// times.
		        	mE(); 
		        	mN(); 
		        	mD(); 
		        	mF(); 
		        	mU(); 
		        	mN(); 
		        	mC(); 
		        	mT(); 
		        	mI(); 
		        	mO(); 
		        	mN(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Twelve letters, the shared five-letter prefix followed by seven more ending
		        	// with mI_ twice.
		        	mK_(); 
		        	mO_(); 
		        	mN_(); 
		        	mE_(); 
		        	mC_(); 
		        	mF_(); 
		        	mU_(); 
		        	mN_(); 
		        	mK_(); 
		        	mC_(); 
		        	mI_(); 
		        	mI_(); 
		        }
		        break;
		}
    		
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYENDFUNCTION"

    // $ANTLR start "KEYENDPROCEDURE"
    public void mKEYENDPROCEDURE()
    {
    		int _type = KEYENDPROCEDURE;
    		int _channel = 0;
		int alt34 = 2;
		int LA34_0 = input.LA(1);
		
		// Same tests as mKEYENDFUNCTION. The Latin spellings diverge at the fourth code point and
		// the others at the sixth.
		if ( (LA34_0 == L || LA34_0 == COMMENT) )
		{
		    alt34 = 1;
		}
		else if ( (LA34_0 == 1050 || LA34_0 == 1082) ) 
		{
		    alt34 = 2;
		}
		else 
		{
		    NoViableAltException nvae_d34s0 =
		        new NoViableAltException("", KEYTHEN, 0, input);
		
		    throw nvae_d34s0;
		}
		switch (alt34) 
		{
		    case 1 :
		        {
		        	// Twelve Latin letters following the shared mE, mN, mD start.
		        	mE(); 
		        	mN(); 
		        	mD(); 
		        	mP(); 
		        	mR(); 
		        	mO(); 
		        	mC(); 
		        	mE(); 
		        	mD(); 
		        	mU(); 
		        	mR(); 
		        	mE(); 
		        }
		        break;
		    case 2 :
		        {
		        	// Fourteen letters whose first six equal KEYENDTRY's second spelling, so these
		        	// two diverge only at the seventh code point.
		        	mK_(); 
		        	mO_(); 
		        	mN_(); 
		        	mE_(); 
		        	mC_(); 
		        	mP_(); 
		        	mR_(); 
		        	mO_(); 
		        	mC_(); 
		        	mE_(); 
		        	mD_(); 
		        	mU_(); 
		        	mR_(); 
		        	mY_(); 
		        }
		        break;
		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "KEYENDPROCEDURE"

    // $ANTLR start "OPENSLASH"
    public void mOPENSLASH()
    {
    		int _type = OPENSLASH;
    		int _channel = 0;
    		{
    		 	// 47 is KEYENDPROCEDURE's value; this rule is 47, then an optional 13 (EQUALITY),
    		 	// then a required 10 (KEYCONTINUE).
    		 	Match(KEYENDPROCEDURE);
    		 	int alt35 = 2;
    		 	int LA35_0 = input.LA(1);
    		 	
    		 	// The optional code point is consumed only when present; otherwise alt35 stays 2,
    		 	// the switch has no case for it and nothing is consumed.
    		 	if ( (LA35_0 == EQUALITY) )
    		 	{
    		 	    alt35 = 1;
    		 	}
    		 	switch (alt35) 
    		 	{
    		 	    case 1 :
    		 	        {
    		 	        	Match(EQUALITY);
    		 	        }
    		 	        break;
    		 	}
    		 	
    		 	// If the next code point is not 10, the Match override drops the mismatch and the
    		 	// rule still ends as OPENSLASH.
    		 	Match(KEYCONTINUE);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "OPENSLASH"

    // $ANTLR start "SLASH"
    public void mSLASH()
    {
    		int _type = SLASH;
    		int _channel = 0;
    		{
    		 	// The lone code point 47. OPENSLASH starts with the same value, so mTokens'
    		 	// prediction must look at what follows to pick between them.
    		 	Match(KEYENDPROCEDURE);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "SLASH"

    // $ANTLR start "BACKSLASH"
    public void mBACKSLASH()
    {
    		int _type = BACKSLASH;
    		int _channel = 0;
    		{
    		 	// X is 92, the single code point of this token; ESC_SEQ, UNICODE_ESC and OCTAL_ESC
    		 	// also start by matching 92.
    		 	Match(X);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "BACKSLASH"

    // $ANTLR start "LABEL"
    public void mLABEL()
    {
    		int _type = LABEL;
    		int _channel = 0;
    		{
    			// A leading 126 (T__126's value) followed by an identifier.
    			Match(T__126); 
    			// mID runs as a nested rule. It consumes the identifier and sets state.type to ID,
    			// and the assignment below overwrites it with LABEL, so that order must stay.
    			mID(); 
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "LABEL"

    // $ANTLR start "ID"
    public void mID()
    {
    		int _type = ID;
    		int _channel = 0;
    		{
    		 	// The first code point must lie in 65..90, 95, 97..122, 1025, 1040..1103 or 1105.
    		 	// E, Ya_, V, F_ and T__122 supply the bounds 65, 90, 95, 97 and 122, and 48..57 is
    		 	// deliberately absent here.
    		 	if ( (input.LA(1)>=E && input.LA(1)<=Ya_)||input.LA(1)==V||(input.LA(1)>=F_ && input.LA(1)<=T__122)||input.LA(1)==1025||(input.LA(1)>=1040 && input.LA(1)<=1103)||input.LA(1)==1105 ) 
    		 	{
    		 	    input.Consume();
    		 	
    		 	}
    		 	else 
    		 	{
    		 	    // A first code point outside the set throws after Recover. mTokens calls this
    		 	    // rule only when dfa53 predicts ID, and mLABEL calls it after its leading 126.
    		 	    MismatchedSetException mse = new MismatchedSetException(null,input);
    		 	    Recover(mse);
    		 	    throw mse;}
    		 	
    		 	// Zero or more further code points, from the first-character set plus 48..57
    		 	// (KEYVAR..A). For example 65, 49, 50 forms one three-code-point ID, while a
    		 	// leading 49 is rejected above.
    		 	do 
    		 	{
    		 	    int alt36 = 2;
    		 	    int LA36_0 = input.LA(1);
    		 	    
    		 	    // The loop ends at the first code point outside the set, including -1 at end
    		 	    // of input, and leaves that code point for the next token.
    		 	    if ( ((LA36_0 >= KEYVAR && LA36_0 <= A)||(LA36_0 >= E && LA36_0 <= Ya_)||LA36_0==V||(LA36_0>=F_ && LA36_0<=T__122)||LA36_0==1025||(LA36_0>=1040 && LA36_0<=1103)||LA36_0==1105) )
    		 	    {
    		 	        alt36 = 1;
    		 	    }
    		 	    
    		 	    if (alt36 != 1) break;
    		 	
    		 	    if ( (input.LA(1) >= KEYVAR && input.LA(1) <= A)||(input.LA(1)>=E && input.LA(1)<=Ya_)||input.LA(1)==V||(input.LA(1)>=F_ && input.LA(1)<=T__122)||input.LA(1)==1025||(input.LA(1)>=1040 && input.LA(1)<=1103)||input.LA(1)==1105 ) 
    		 	    {
    		 	        input.Consume();
    		 	    
    		 	    }
    		 	    else 
    		 	    {
    		 	        MismatchedSetException mse = new MismatchedSetException(null,input);
    		 	        Recover(mse);
    		 	        throw mse;}
    		 	} while (true);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "ID"

    // $ANTLR start "INT"
    public void mINT()
    {
    		int _type = INT;
    		int _channel = 0;
    		{
    		 	// cnt37 counts the code points in 48..57 (bounds from KEYVAR and A). At the first
    		 	// other code point the loop breaks if at least one was read and otherwise throws.
    		 	// For example 52, 50, 32 yields an INT of two code points and leaves 32.
    		 	int cnt37 = 0;
    		 	do 
    		 	{
    		 	    int alt37 = 2;
    		 	    int LA37_0 = input.LA(1);
    		 	    
    		 	    if ( ((LA37_0 >= KEYVAR && LA37_0 <= A)) )
    		 	    {
    		 	        alt37 = 1;
    		 	    }
    		 	    
    		 	    if (alt37 == 1)
    		 	    {
    		 	    	// MatchRange checks one code point against the inclusive range and
    		 	    	// consumes it.
    		 	    	MatchRange(KEYVAR, A); 
    		 	    }
    		 	    else
    		 	    {
    		 	        if ( cnt37 >= 1 ) break;
    		 	        
    		 	        // EarlyExitException is raised only when no digit at all was seen; its
    		 	        // first argument is KEYELSE's value, 37, the number that also names this
    		 	        // loop's variables.
    		 	        EarlyExitException eee =
    		 	            new EarlyExitException(KEYELSE, input);
    		 	        throw eee;
    		 	    }
    		 	    cnt37++;
    		 	} while (true);
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "INT"

    // $ANTLR start "FLOAT"
    public void mFLOAT()
    {
    		int _type = FLOAT;
    		int _channel = 0;
    		int alt40 = 3;
    		// dfa44 picks one of three forms before anything is consumed; the case numbers below
    		// must stay in step with DFA44_acceptS.
    		alt40 = dfa44.Predict(input);
    		switch (alt40) 
    		{
    		    case 1 :
    		        {
    		        	// Form 1: one or more code points in 48..57 (throwing if none), then 46,
    		        	// then any number of them, then an optional exponent. For example 51, 46,
    		        	// 49, 52 is a complete FLOAT.
    		        	int cnt38 = 0;
    		        	do 
    		        	{
    		        	    int alt38 = 2;
    		        	    int LA38_0 = input.LA(1);
    		        	    
    		        	    if ( ((LA38_0 >= KEYVAR && LA38_0 <= A)) )
    		        	    {
    		        	        alt38 = 1;
    		        	    }
    		        	    
    		        	    if (alt38 == 1)
    		        	    {
    		        	    	MatchRange(KEYVAR, A); 
    		        	    }
    		        	    else
    		        	    {
    		        	        if ( cnt38 >= 1 ) break;
    		        	        
    		        	        EarlyExitException eee =
    		        	            new EarlyExitException(KEYENDIF, input);
    		        	        throw eee;
    		        	    }
    		        	    cnt38++;
    		        	} while (true);
    		        	
    		        	// 46, KEYENDFUNCTION's value, separates the integer digits from the
    		        	// fractional ones.
    		        	Match(KEYENDFUNCTION); 
    		        	// This loop has no counter, so having no digits after 46 is accepted: 51,
    		        	// 46 alone is still form 1.
    		        	do 
    		        	{
    		        	    int alt39 = 2;
    		        	    int LA39_0 = input.LA(1);
    		        	    
    		        	    if ( ((LA39_0 >= KEYVAR && LA39_0 <= A)) )
    		        	    {
    		        	        alt39 = 1;
    		        	    }
    		        	    
    		        	    if (alt39 != 1) break;
    		        	    
    		        	    MatchRange(KEYVAR, A); 
    		        	} while (true);
    		        	
    		        	 int alt41 = 2;
    		        	 int LA41_0 = input.LA(1);
    		        	 
    		        	 // An exponent is tried only when the next code point is 69 or 101 (L,
    		        	 // COMMENT), the pair mEXPONENT requires first, so mEXPONENT never fails
    		        	 // on its first code point from here.
    		        	 if ( (LA41_0 == L || LA41_0 == COMMENT) )
    		        	 {
    		        	     alt41 = 1;
    		        	 }
    		        	 switch (alt41) 
    		        	 {
    		        	     case 1 :
    		        	         {
    		        	         	mEXPONENT(); 
    		        	         }
    		        	         break;
    		        	 }
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	// Form 2: a leading 46 followed by at least one code point in 48..57
    		        	// (EarlyExitException otherwise), then an optional exponent.
    		        	Match(KEYENDFUNCTION); 
    		        	int cnt42 = 0;
    		        	do 
    		        	{
    		        	    int alt42 = 2;
    		        	    int LA42_0 = input.LA(1);
    		        	    
    		        	    if ( ((LA42_0 >= KEYVAR && LA42_0 <= A)) )
    		        	    {
    		        	        alt42 = 1;
    		        	    }
    		        	    
    		        	    if (alt42 == 1)
    		        	    {
    		        	    	MatchRange(KEYVAR, A); 
    		        	    }
    		        	    else
    		        	    {
    		        	        if ( cnt42 >= 1 ) break;
    		        	        
    		        	        EarlyExitException eee =
    		        	            new EarlyExitException(KEYFOR, input);
    		        	        throw eee;
    		        	    }
    		        	    cnt42++;
    		        	} while (true);
    		        	
    		        	 int alt44 = 2;
    		        	 int LA44_0 = input.LA(1);
    		        	 
    		        	 // The same 69/101 test guards the optional exponent of form 2.
    		        	 if ( (LA44_0 == L || LA44_0 == COMMENT) )
    		        	 {
    		        	     alt44 = 1;
    		        	 }
    		        	 switch (alt44) 
    		        	 {
    		        	     case 1 :
    		        	         {
    		        	         	mEXPONENT(); 
    		        	         }
    		        	         break;
    		        	 }
    		        }
    		        break;
    		    case 3 :
    		        {
    		        	// Form 3: digits followed by an exponent that is not optional, so this
    		        	// form never ends after the digits alone.
    		        	int cnt45 = 0;
    		        	do 
    		        	{
    		        	    int alt45 = 2;
    		        	    int LA45_0 = input.LA(1);
    		        	    
    		        	    if ( ((LA45_0 >= KEYVAR && LA45_0 <= A)) )
    		        	    {
    		        	        alt45 = 1;
    		        	    }
    		        	    
    		        	    if (alt45 == 1)
    		        	    {
    		        	    	MatchRange(KEYVAR, A); 
    		        	    }
    		        	    else
    		        	    {
    		        	        if ( cnt45 >= 1 ) break;
    		        	        
    		        	        EarlyExitException eee =
    		        	            new EarlyExitException(KEYIN, input);
    		        	        throw eee;
    		        	    }
    		        	    cnt45++;
    		        	} while (true);
    		        	
    		        	// Called unconditionally; dfa44 chose this form only when an exponent
    		        	// follows the digits.
    		        	mEXPONENT(); 
    		        }
    		        break;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "FLOAT"

    // $ANTLR start "COMMENT"
    public void mCOMMENT()
    {
    		int _type = COMMENT;
    		int _channel = 0;
    		{
    		 	// Opens with the two-code-point literal // through the string overload.
    		 	Match("//"); 
    		 	// Consumes every code point except 10 and 13: the ranges 0..9, 11..12 and
    		 	// 14..65535 come from KEYBREAK (11), KEYRETURN (12) and KEYNEW (14). The loop
    		 	// stops at 10, at 13 or at end of input.
    		 	do 
    		 	{
    		 	    int alt46 = 2;
    		 	    int LA46_0 = input.LA(1);
    		 	    
    		 	    if ( ((LA46_0 >= 0 && LA46_0 <= 9)||(LA46_0 >= KEYBREAK && LA46_0 <= KEYRETURN)||(LA46_0 >= KEYNEW && LA46_0 <= 65535)) )
    		 	    {
    		 	        alt46 = 1;
    		 	    }
    		 	    
    		 	    if (alt46 != 1) break;
    		 	
    		 	    if ( (input.LA(1) >= 0 && input.LA(1) <= 9)||(input.LA(1) >= KEYBREAK && input.LA(1) <= KEYRETURN)||(input.LA(1) >= KEYNEW && input.LA(1) <= 65535) ) 
    		 	    {
    		 	        input.Consume();
    		 	    
    		 	    }
    		 	    else 
    		 	    {
    		 	        MismatchedSetException mse = new MismatchedSetException(null,input);
    		 	        Recover(mse);
    		 	        throw mse;}
    		 	} while (true);
    		 	
    		 	 // Then an optional 13 and a required 10, the same ending as OPENSLASH; at end of
    		 	 // input the missing 10 goes to the Match override instead of failing the token.
    		 	 int alt47 = 2;
    		 	 int LA47_0 = input.LA(1);
    		 	 
    		 	 if ( (LA47_0 == EQUALITY) )
    		 	 {
    		 	     alt47 = 1;
    		 	 }
    		 	 switch (alt47) 
    		 	 {
    		 	     case 1 :
    		 	         {
    		 	         	Match(EQUALITY);
    		 	         }
    		 	         break;
    		 	 }
    		 	
    		 	Match(KEYCONTINUE);
    		 	// LETTER is 99, the number the ANTLR runtime uses for its hidden channel, so a
    		 	// token stream that reads only channel 0 passes over comments.
    		 	_channel=LETTER;
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "COMMENT"

    // $ANTLR start "WS"
    public void mWS()
    {
    		int _type = WS;
    		int _channel = 0;
    		{
    		 	// Accepts exactly one code point: 9..10 (up to KEYCONTINUE), 13 (EQUALITY) or 32
    		 	// (KEYENDTRY). There is no loop, so a run of several such code points becomes
    		 	// several WS tokens.
    		 	if ( (input.LA(1)>=9 && input.LA(1)<=KEYCONTINUE)||input.LA(1)==EQUALITY||input.LA(1)==KEYENDTRY ) 
    		 	{
    		 	    input.Consume();
    		 	
    		 	}
    		 	else 
    		 	{
    		 	    MismatchedSetException mse = new MismatchedSetException(null,input);
    		 	    Recover(mse);
    		 	    throw mse;}
    		 	
    		 	// Same hidden channel 99 as COMMENT.
    		 	_channel=LETTER;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "WS"

    // $ANTLR start "STRING"
    public void mSTRING()
    {
    		int _type = STRING;
    		int _channel = 0;
    		{
    		 	// Opens, and below closes, with code point 34, KEYTHEN's value.
    		 	Match(KEYTHEN); 
    		 	// Body: any code point except 34, through the ranges 0..33 (up to KEYIF) and
    		 	// 35..65535 (from OPENSLASH). No escape handling happens here, so the first 34
    		 	// always ends the string, and 10 or 13 inside it are kept.
    		 	do 
    		 	{
    		 	    int alt48 = 2;
    		 	    int LA48_0 = input.LA(1);
    		 	    
    		 	    if ( ((LA48_0 >= 0 && LA48_0 <= KEYIF)||(LA48_0 >= OPENSLASH && LA48_0 <= 65535)) )
    		 	    {
    		 	        alt48 = 1;
    		 	    }
    		 	    
    		 	    if (alt48 != 1) break;
    		 	
    		 	    if ( (input.LA(1) >= 0 && input.LA(1) <= KEYIF)||(input.LA(1) >= OPENSLASH && input.LA(1) <= 65535) ) 
    		 	    {
    		 	        input.Consume();
    		 	    
    		 	    }
    		 	    else 
    		 	    {
    		 	        MismatchedSetException mse = new MismatchedSetException(null,input);
    		 	        Recover(mse);
    		 	        throw mse;}
    		 	} while (true);
    		 	
    		 	// If the input ends before the closing 34, this mismatch goes to the Match
    		 	// override, and the token ends at end of input.
    		 	Match(KEYTHEN); 
    		}
    
        	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "STRING"

    // $ANTLR start "EXPONENT"
    public void mEXPONENT()
    {
    		// Writes no token state and is called only from mFLOAT. The first code point must be
    		// 69 or 101, the pair mE also accepts.
    		if ( input.LA(1) == L || input.LA(1) == COMMENT ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    		
    		int alt49 = 2;
    		int LA49_0 = input.LA(1);
    		
    		// Optional sign, 43 or 45, the pair PLUSMINUSOPERATOR accepts; the switch consumes it
    		// only when present.
    		if ( (LA49_0 == KEYIN || LA49_0 == KEYENDDO) )
    		{
    		    alt49 = 1;
    		}
    		switch (alt49) 
    		{
    		    case 1 :
    		        {
    		        	if ( input.LA(1) == KEYIN || input.LA(1) == KEYENDDO ) 
    		        	{
    		        		input.Consume();
    		        	
    		        	}
    		        	else 
    		        	{
    		        	    MismatchedSetException mse = new MismatchedSetException(null,input);
    		        	    Recover(mse);
    		        	    throw mse;}
    		        }
    		        break;
    		}
    		
    		// At least one code point in 48..57 must follow, else EarlyExitException with argument
    		// D (49). For example 101, 45, 51 is accepted, while 101, 45 followed by 32 throws.
    		int cnt50 = 0;
    		do 
    		{
    		    int alt50 = 2;
    		    int LA50_0 = input.LA(1);
    		    
    		    if ( ((LA50_0 >= KEYVAR && LA50_0 <= A)) )
    		    {
    		        alt50 = 1;
    		    }
    		    
    		    if (alt50 == 1)
    		    {
    		    	MatchRange(KEYVAR, A); 
    		    }
    		    else
    		    {
    		        if ( cnt50 >= 1 ) break;
    		        
    		        EarlyExitException eee =
    		            new EarlyExitException(D, input);
    		        throw eee;
    		    }
    		    cnt50++;
    		} while (true);
    	}
    // $ANTLR end "EXPONENT"

    // $ANTLR start "HEX_DIGIT"
    public void mHEX_DIGIT()
    {
    		// One code point in 48..57, 65..70 or 97..102, with bounds from KEYVAR, A, E, S, F_
    		// and WS. UNICODE_ESC calls this four times in a row.
    		if ( (input.LA(1)>=KEYVAR && input.LA(1)<=A)||(input.LA(1)>=E && input.LA(1)<=S)||(input.LA(1)>=F_ && input.LA(1)<=WS) ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "HEX_DIGIT"

    // $ANTLR start "ESC_SEQ"
    public void mESC_SEQ()
    {
    		 	// Looks two code points ahead. The first must be 92 (X); the second selects the
    		 	// form: 34, 39, 92, 98, 102, 110, 114 or 116 give the one-code-point form, 117
    		 	// gives UNICODE_ESC and 48..55 give OCTAL_ESC.
    		 	int alt51 = 3;
    		 	int LA51_0 = input.LA(1);
    		 	
    		 	if ( (LA51_0 == X) )
    		 	{
    		 	    switch ( input.LA(2) ) 
    		 	    {
    		 	    case 34:
    		 	    case 39:
    		 	    case 92:
    		 	    case 98:
    		 	    case 102:
    		 	    case 110:
    		 	    case 114:
    		 	    case 116:
    		 	    	{
    		 	        alt51 = 1;
    		 	        }
    		 	        break;
    		 	    case 117:
    		 	    	{
    		 	        alt51 = 2;
    		 	        }
    		 	        break;
    		 	    case 48:
    		 	    case 49:
    		 	    case 50:
    		 	    case 51:
    		 	    case 52:
    		 	    case 53:
    		 	    case 54:
    		 	    case 55:
    		 	    	{
    		 	        alt51 = 3;
    		 	        }
    		 	        break;
    		 	    default:
    		 	        // Any other second code point throws NoViableAltException with decision
    		 	        // argument I (50) and state 1.
    		 	        NoViableAltException nvae_d51s1 =
    		 	            new NoViableAltException("", I, 1, input);
    		 	
    		 	        throw nvae_d51s1;
    		 	    }
    		 	
    		 	}
    		 	else 
    		 	{
    		 	    // A first code point other than 92 throws with state 0.
    		 	    NoViableAltException nvae_d51s0 =
    		 	        new NoViableAltException("", I, 0, input);
    		 	
    		 	    throw nvae_d51s0;
    		 	}
    		 	switch (alt51) 
    		 	{
    		 	    case 1 :
    		 	        {
    		 	        	// The second test names the same eight values through KEYTHEN,
    		 	        	// KEYWHILE, X, U_, WS, Z, Sh_ and Hard_, so it always agrees with the
    		 	        	// switch above.
    		 	        	Match(X);
    		 	        	if ( input.LA(1) == KEYTHEN || input.LA(1) == KEYWHILE || input.LA(1) == X || input.LA(1) == U_ || input.LA(1) == WS || input.LA(1) == Z || input.LA(1) == Sh_ || input.LA(1) == Hard_ ) 
    		 	        	{
    		 	        		input.Consume();
    		 	        	
    		 	        	}
    		 	        	else 
    		 	        	{
    		 	        	    MismatchedSetException mse = new MismatchedSetException(null,input);
    		 	        	    Recover(mse);
    		 	        	    throw mse;}
    		 	        }
    		 	        break;
    		 	    case 2 :
    		 	        {
    		 	        	// Forms 2 and 3 re-match 92 inside the called method, because nothing
    		 	        	// was consumed before the switch.
    		 	        	mUNICODE_ESC(); 
    		 	        }
    		 	        break;
    		 	    case 3 :
    		 	        {
    		 	        	mOCTAL_ESC(); 
    		 	        }
    		 	        break;
    		 	}
    	}
    // $ANTLR end "ESC_SEQ"

    // $ANTLR start "OCTAL_ESC"
    public void mOCTAL_ESC()
    {
    		 	// Chooses how many code points in 48..55 follow 92, reading up to four ahead.
    		 	// Three are taken only when the first is in 48..51 (KEYVAR..C) and the next two
    		 	// are in 48..55 (up to O_). Two are taken when two such code points follow;
    		 	// otherwise one.
    		 	int alt52 = 3;
    		 	int LA52_0 = input.LA(1);
    		 	
    		 	if ( (LA52_0 == X) )
    		 	{
    		 	    int LA52_1 = input.LA(2);
    		 	    
    		 	    if ( ((LA52_1 >= KEYVAR && LA52_1 <= C)) )
    		 	    {
    		 	        int LA52_3 = input.LA(3);
    		 	        
    		 	        if ( ((LA52_3 >= KEYVAR && LA52_3 <= O_)) )
    		 	        {
    		 	            int LA52_5 = input.LA(4);
    		 	            
    		 	            if ( ((LA52_5 >= KEYVAR && LA52_5 <= O_)) )
    		 	            {
    		 	                alt52 = 1;
    		 	            }
    		 	            else 
    		 	            {
    		 	                alt52 = 2;
    		 	            }
    		 	        }
    		 	        else 
    		 	        {
    		 	            alt52 = 3;
    		 	        }
    		 	    }
    		 	    else if ( ((LA52_1 >= T && LA52_1 <= O_)) ) 
    		 	    {
    		 	        int LA52_4 = input.LA(3);
    		 	        
    		 	        if ( ((LA52_4 >= KEYVAR && LA52_4 <= O_)) )
    		 	        {
    		 	            alt52 = 2;
    		 	        }
    		 	        else 
    		 	        {
    		 	            alt52 = 3;
    		 	        }
    		 	    }
    		 	    else 
    		 	    {
    		 	        // A second code point outside 48..55 throws with decision argument C (51)
    		 	        // and state 1.
    		 	        NoViableAltException nvae_d52s1 =
    		 	            new NoViableAltException("", C, 1, input);
    		 	    
    		 	        throw nvae_d52s1;
    		 	    }
    		 	}
    		 	else 
    		 	{
    		 	    NoViableAltException nvae_d52s0 =
    		 	        new NoViableAltException("", C, 0, input);
    		 	
    		 	    throw nvae_d52s0;
    		 	}
    		 	// Each branch re-matches 92 and then the chosen number of ranges; because the
    		 	// count was fixed in advance, these MatchRange calls find what was predicted.
    		 	switch (alt52) 
    		 	{
    		 	    case 1 :
    		 	        {
    		 	        	Match(X); 
    		 	        	MatchRange(KEYVAR, C); 
    		 	        	MatchRange(KEYVAR, O_); 
    		 	        	MatchRange(KEYVAR, O_); 
    		 	        }
    		 	        break;
    		 	    case 2 :
    		 	        {
    		 	        	Match(X); 
    		 	        	MatchRange(KEYVAR, O_); 
    		 	        	MatchRange(KEYVAR, O_); 
    		 	        }
    		 	        break;
    		 	    case 3 :
    		 	        {
    		 	        	Match(X); 
    		 	        	MatchRange(KEYVAR, O_); 
    		 	        }
    		 	        break;
    		 	}
    	}
    // $ANTLR end "OCTAL_ESC"

    // $ANTLR start "UNICODE_ESC"
    public void mUNICODE_ESC()
    {
    		{
    		 	// 92, then 117 (Ea_), then exactly four HEX_DIGIT code points; ESC_SEQ selects
    		 	// this only after seeing 117 in second position.
    		 	Match(X); 
    		 	Match(Ea_); 
    		 	mHEX_DIGIT(); 
    		 	mHEX_DIGIT(); 
    		 	mHEX_DIGIT(); 
    		 	mHEX_DIGIT(); 
    		}
    	}
    // $ANTLR end "UNICODE_ESC"

    // $ANTLR start "ENDOPERATOR"
    public void mENDOPERATOR()
    {
    		int _type = ENDOPERATOR;
    		int _channel = 0;
    		int alt53 = 2;
    		int LA53_0 = input.LA(1);
    		
    		// A 59 (I_) is matched as a single code point. Any other code point leads to
    		// Match(EOF), which succeeds only at the end of input, where LA returns -1.
    		if ( (LA53_0 == I_) )
    		{
    		    alt53 = 1;
    		}
    		else 
    		{
    		    alt53 = 2;
    		}
    		switch (alt53) 
    		{
    		    case 1 :
    		        {
    		        	Match(I_); 
    		        }
    		        break;
    		    case 2 :
    		        {
    		        	// Before the end of input, the mismatch from this Match goes to the
    		        	// override, so the rule still sets ENDOPERATOR as its type.
    		        	Match(EOF); 
    		        }
    		        break;
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "ENDOPERATOR"

    // $ANTLR start "LETTER"
    public void mLETTER()
    {
    		// Accepts the same set as ID's first code point except 95 (V), and writes no token
    		// state.
    		if ( (input.LA(1)>=E && input.LA(1)<=Ya_)||(input.LA(1)>=F_ && input.LA(1)<=T__122)||input.LA(1)==1025||(input.LA(1)>=1040 && input.LA(1)<=1103)||input.LA(1)==1105 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "LETTER"

    // $ANTLR start "A"
    public void mA()
    {
    		// Each method of this kind consumes one code point equal to either of two constant
    		// values, here 65 (E) or 97 (F_), and otherwise calls Recover and throws
    		// MismatchedSetException. Only the constants' values count, and in every such pair the
    		// second value is the first plus 32.
    		if ( input.LA(1) == E || input.LA(1) == F_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "A"

    // $ANTLR start "B"
    public void mB()
    {
    		// Accepts 66 (T_) or 98 (U_).
    		if ( input.LA(1) == T_ || input.LA(1) == U_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "B"

    // $ANTLR start "C"
    public void mC()
    {
    		// Accepts 67 (A_) or 99 (LETTER).
    		if ( input.LA(1) == A_ || input.LA(1) == LETTER ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "C"

    // $ANTLR start "D"
    public void mD()
    {
    		// Accepts 68 (F) or 100 (EXPONENT); mKEYDICT and mKEYDO test this pair before calling
    		// it.
    		if ( input.LA(1) == F || input.LA(1) == EXPONENT ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "D"

    // $ANTLR start "E"
    public void mE()
    {
    		// Accepts 69 (L) or 101 (COMMENT), the pair every end keyword tests first and the
    		// first code point mEXPONENT requires.
    		if ( input.LA(1) == L || input.LA(1) == COMMENT ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "E"

    // $ANTLR start "F"
    public void mF()
    {
    		// Accepts 70 (S) or 102 (WS).
    		if ( input.LA(1) == S || input.LA(1) == WS ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "F"

    // $ANTLR start "G"
    public void mG()
    {
    		// Accepts 71 (Zh_) or 103 (HEX_DIGIT).
    		if ( input.LA(1) == Zh_ || input.LA(1) == HEX_DIGIT ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "G"

    // $ANTLR start "H"
    public void mH()
    {
    		// Accepts 72 (Soft_) or 104 (UNICODE_ESC).
    		if ( input.LA(1) == Soft_ || input.LA(1) == UNICODE_ESC ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "H"

    // $ANTLR start "I"
    public void mI()
    {
    		// Accepts 73 (P_) or 105 (OCTAL_ESC).
    		if ( input.LA(1) == P_ || input.LA(1) == OCTAL_ESC ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "I"

    // $ANTLR start "J"
    public void mJ()
    {
    		// Accepts 74 (R_) or 106 (ESC_SEQ).
    		if ( input.LA(1) == R_ || input.LA(1) == ESC_SEQ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "J"

    // $ANTLR start "K"
    public void mK()
    {
    		// Accepts 75 (D_) or 107 (J).
    		if ( input.LA(1) == D_ || input.LA(1) == J ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "K"

    // $ANTLR start "L"
    public void mL()
    {
    		// Accepts 76 (W) or 108 (M).
    		if ( input.LA(1) == W || input.LA(1) == M ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "L"

    // $ANTLR start "M"
    public void mM()
    {
    		// Accepts 77 (Y_) or 109 (Q).
    		if ( input.LA(1) == Y_ || input.LA(1) == Q ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "M"

    // $ANTLR start "N"
    public void mN()
    {
    		// Accepts 78 (Ii_) or 110 (Z); mKEYNOT and mKEYNEW both select their Latin branch on
    		// this pair.
    		if ( input.LA(1) == Ii_ || input.LA(1) == Z ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "N"

    // $ANTLR start "O"
    public void mO()
    {
    		// Accepts 79 (G) or 111 (B_).
    		if ( input.LA(1) == G || input.LA(1) == B_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "O"

    // $ANTLR start "P"
    public void mP()
    {
    		// Accepts 80 (Z_) or 112 (Yo_).
    		if ( input.LA(1) == Z_ || input.LA(1) == Yo_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "P"

    // $ANTLR start "Q"
    public void mQ()
    {
    		// Accepts 81 (B) or 113 (H_).
    		if ( input.LA(1) == B || input.LA(1) == H_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Q"

    // $ANTLR start "R"
    public void mR()
    {
    		// Accepts 82 (K) or 114 (Sh_).
    		if ( input.LA(1) == K || input.LA(1) == Sh_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "R"

    // $ANTLR start "S"
    public void mS()
    {
    		// Accepts 83 (K_) or 115 (Shc_).
    		if ( input.LA(1) == K_ || input.LA(1) == Shc_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "S"

    // $ANTLR start "T"
    public void mT()
    {
    		// Accepts 84 (Yu_) or 116 (Hard_), the shared first test of KEYTRUE, KEYTHEN, KEYTO
    		// and KEYTRY.
    		if ( input.LA(1) == Yu_ || input.LA(1) == Hard_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "T"

    // $ANTLR start "U"
    public void mU()
    {
    		// Accepts 85 (Ch_) or 117 (Ea_).
    		if ( input.LA(1) == Ch_ || input.LA(1) == Ea_ ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "U"

    // $ANTLR start "V"
    public void mV()
    {
    		// Accepts 86 (KEYRAISE) or 118 (OTHERSYMBOL).
    		if ( input.LA(1) == KEYRAISE || input.LA(1) == OTHERSYMBOL ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "V"

    // $ANTLR start "W"
    public void mW()
    {
    		// Accepts 87 (H) or 119 (T__119).
    		if ( input.LA(1) == H || input.LA(1) == T__119 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "W"

    // $ANTLR start "X"
    public void mX()
    {
    		// Accepts 88 (G_) or 120 (T__120).
    		if ( input.LA(1) == G_ || input.LA(1) == T__120 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "X"

    // $ANTLR start "Y"
    public void mY()
    {
    		// Accepts 89 (C_) or 121 (T__121).
    		if ( input.LA(1) == C_ || input.LA(1) == T__121 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Y"

    // $ANTLR start "Z"
    public void mZ()
    {
    		// Accepts 90 (Ya_) or 122 (T__122), the upper bounds of the two ranges ID also uses.
    		if ( input.LA(1) == Ya_ || input.LA(1) == T__122 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Z"

    // $ANTLR start "A_"
    public void mA_()
    {
    		// The underscore methods work the same way with literal values; here 1040 or 1072.
    		// Every one of these pairs lies inside ID's character set (1025, 1040..1103, 1105),
    		// which is why keywords and identifiers overlap.
    		if ( input.LA(1) == 1040 || input.LA(1) == 1072 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "A_"

    // $ANTLR start "B_"
    public void mB_()
    {
    		// Accepts 1041 or 1073.
    		if ( input.LA(1) == 1041 || input.LA(1) == 1073 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "B_"

    // $ANTLR start "V_"
    public void mV_()
    {
    		// Accepts 1042 or 1074, the second-branch test of KEYRETURN, KEYRAISE and KEYEXECUTE.
    		if ( input.LA(1) == 1042 || input.LA(1) == 1074 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "V_"

    // $ANTLR start "G_"
    public void mG_()
    {
    		// Accepts 1043 or 1075.
    		if ( input.LA(1) == 1043 || input.LA(1) == 1075 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "G_"

    // $ANTLR start "D_"
    public void mD_()
    {
    		// Accepts 1044 or 1076.
    		if ( input.LA(1) == 1044 || input.LA(1) == 1076 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "D_"

    // $ANTLR start "E_"
    public void mE_()
    {
    		// Accepts 1045 or 1077.
    		if ( input.LA(1) == 1045 || input.LA(1) == 1077 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "E_"

    // $ANTLR start "Yo_"
    public void mYo_()
    {
    		// Accepts 1025 or 1105; unlike the other pairs these differ by 80, and both are the
    		// single values ID lists outside its 1040..1103 range.
    		if ( input.LA(1) == 1025 || input.LA(1) == 1105 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Yo_"

    // $ANTLR start "Zh_"
    public void mZh_()
    {
    		// Accepts 1046 or 1078.
    		if ( input.LA(1) == 1046 || input.LA(1) == 1078 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Zh_"

    // $ANTLR start "Z_"
    public void mZ_()
    {
    		// Accepts 1047 or 1079.
    		if ( input.LA(1) == 1047 || input.LA(1) == 1079 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Z_"

    // $ANTLR start "I_"
    public void mI_()
    {
    		// Accepts 1048 or 1080, the second-branch test shared by KEYAND, KEYOR, KEYTRUE,
    		// KEYELSIF, KEYELSE, KEYIN and KEYEXCEPT.
    		if ( input.LA(1) == 1048 || input.LA(1) == 1080 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "I_"

    // $ANTLR start "Ii_"
    public void mIi_()
    {
    		// Accepts 1049 or 1081.
    		if ( input.LA(1) == 1049 || input.LA(1) == 1081 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Ii_"

    // $ANTLR start "K_"
    public void mK_()
    {
    		// Accepts 1050 or 1082, the second-branch test of the end keywords and KEYEACH.
    		if ( input.LA(1) == 1050 || input.LA(1) == 1082 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "K_"

    // $ANTLR start "L_"
    public void mL_()
    {
    		// Accepts 1051 or 1083.
    		if ( input.LA(1) == 1051 || input.LA(1) == 1083 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "L_"

    // $ANTLR start "M_"
    public void mM_()
    {
    		// Accepts 1052 or 1084.
    		if ( input.LA(1) == 1052 || input.LA(1) == 1084 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "M_"

    // $ANTLR start "N_"
    public void mN_()
    {
    		// Accepts 1053 or 1085.
    		if ( input.LA(1) == 1053 || input.LA(1) == 1085 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "N_"

    // $ANTLR start "O_"
    public void mO_()
    {
    		// Accepts 1054 or 1086.
    		if ( input.LA(1) == 1054 || input.LA(1) == 1086 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "O_"

    // $ANTLR start "P_"
    public void mP_()
    {
    		// Accepts 1055 or 1087.
    		if ( input.LA(1) == 1055 || input.LA(1) == 1087 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "P_"

    // $ANTLR start "R_"
    public void mR_()
    {
    		// Accepts 1056 or 1088.
    		if ( input.LA(1) == 1056 || input.LA(1) == 1088 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "R_"

    // $ANTLR start "S_"
    public void mS_()
    {
    		// Accepts 1057 or 1089.
    		if ( input.LA(1) == 1057 || input.LA(1) == 1089 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "S_"

    // $ANTLR start "T_"
    public void mT_()
    {
    		// Accepts 1058 or 1090.
    		if ( input.LA(1) == 1058 || input.LA(1) == 1090 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "T_"

    // $ANTLR start "U_"
    public void mU_()
    {
    		// Accepts 1059 or 1091.
    		if ( input.LA(1) == 1059 || input.LA(1) == 1091 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "U_"

    // $ANTLR start "F_"
    public void mF_()
    {
    		// Accepts 1060 or 1092.
    		if ( input.LA(1) == 1060 || input.LA(1) == 1092 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "F_"

    // $ANTLR start "H_"
    public void mH_()
    {
    		// Accepts 1061 or 1093.
    		if ( input.LA(1) == 1061 || input.LA(1) == 1093 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "H_"

    // $ANTLR start "C_"
    public void mC_()
    {
    		// Accepts 1062 or 1094.
    		if ( input.LA(1) == 1062 || input.LA(1) == 1094 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "C_"

    // $ANTLR start "Ch_"
    public void mCh_()
    {
    		// Accepts 1063 or 1095.
    		if ( input.LA(1) == 1063 || input.LA(1) == 1095 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Ch_"

    // $ANTLR start "Sh_"
    public void mSh_()
    {
    		// Accepts 1064 or 1096.
    		if ( input.LA(1) == 1064 || input.LA(1) == 1096 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Sh_"

    // $ANTLR start "Shc_"
    public void mShc_()
    {
    		// Accepts 1065 or 1097.
    		if ( input.LA(1) == 1065 || input.LA(1) == 1097 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Shc_"

    // $ANTLR start "Soft_"
    public void mSoft_()
    {
    		// Accepts 1068 or 1100; this method and the next two take their values out of the
    		// order in which they are listed.
    		if ( input.LA(1) == 1068 || input.LA(1) == 1100 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Soft_"

    // $ANTLR start "Y_"
    public void mY_()
    {
    		// Accepts 1067 or 1099.
    		if ( input.LA(1) == 1067 || input.LA(1) == 1099 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Y_"

    // $ANTLR start "Hard_"
    public void mHard_()
    {
    		// Accepts 1066 or 1098.
    		if ( input.LA(1) == 1066 || input.LA(1) == 1098 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Hard_"

    // $ANTLR start "Ea_"
    public void mEa_()
    {
    		// Accepts 1069 or 1101.
    		if ( input.LA(1) == 1069 || input.LA(1) == 1101 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Ea_"

    // $ANTLR start "Yu_"
    public void mYu_()
    {
    		// Accepts 1070 or 1102.
    		if ( input.LA(1) == 1070 || input.LA(1) == 1102 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Yu_"

    // $ANTLR start "Ya_"
    public void mYa_()
    {
    		// Accepts 1071 or 1103, the top of ID's 1040..1103 range.
    		if ( input.LA(1) == 1071 || input.LA(1) == 1103 ) 
    		{
    			input.Consume();
    		
    		}
    		else 
    		{
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    Recover(mse);
    		    throw mse;}
    	}
    // $ANTLR end "Ya_"

    // $ANTLR start "OTHERSYMBOL"
    public void mOTHERSYMBOL()
    {
    		int _type = OTHERSYMBOL;
    		int _channel = 0;
    		{
    		 	// Catch-all for one code point: 1..8, 11..12, 14..31 or 33..65535, so everything
    		 	// except 0, 9, 10, 13 and 32. The bounds come from KEYBREAK, KEYRETURN, KEYNEW,
    		 	// KEYEXCEPT and KEYIF, and the set overlaps code points other rules claim, so
    		 	// dfa53 decides when it applies.
    		 	if ( (input.LA(1)>=1 && input.LA(1)<=8)||(input.LA(1)>=KEYBREAK && input.LA(1)<=KEYRETURN)||(input.LA(1)>=KEYNEW && input.LA(1)<=KEYEXCEPT)||(input.LA(1)>=KEYIF && input.LA(1)<=65535) ) 
    		 	{
    		 	    input.Consume();
    		 	
    		 	}
    		 	else 
    		 	{
    		 	    MismatchedSetException mse = new MismatchedSetException(null,input);
    		 	    Recover(mse);
    		 	    throw mse;}
    		}
    	
    	state.type = _type;
        	state.channel = _channel;
        }
    // $ANTLR end "OTHERSYMBOL"

    override public void mTokens()
    {
    		// The initial 56 is always replaced by dfa53.Predict, which reads as many code points
    		// as it needs, using DFA53_SpecialStateTransition for its flagged state, and returns
    		// 1..56. Case k calls the k-th rule in the order listed in DFA53's Description.
    		int alt54 = 56;
    		alt54 = dfa53.Predict(input);
    		switch (alt54) 
    		{
    			case 1 :
    			    {
    			    	// Cases 1 to 8 produce the single-code-point T__119..T__126 tokens.
    			    	mT__119(); 
    			    }
    			    break;
    			case 2 :
    			    {
    			    	mT__120(); 
    			    }
    			    break;
    			case 3 :
    			    {
    			    	mT__121(); 
    			    }
    			    break;
    			case 4 :
    			    {
    			    	mT__122(); 
    			    }
    			    break;
    			case 5 :
    			    {
    			    	mT__123(); 
    			    }
    			    break;
    			case 6 :
    			    {
    			    	mT__124(); 
    			    }
    			    break;
    			case 7 :
    			    {
    			    	mT__125(); 
    			    }
    			    break;
    			case 8 :
    			    {
    			    	mT__126(); 
    			    }
    			    break;
    			case 9 :
    			    {
    			    	mPLUSMINUSOPERATOR(); 
    			    }
    			    break;
    			case 10 :
    			    {
    			    	mBINARYONLYOPERATOR(); 
    			    }
    			    break;
    			case 11 :
    			    {
    			    	mEQUALITY(); 
    			    }
    			    break;
    			case 12 :
    			    {
    			    	// Cases 12 to 44 are the keyword rules; each one checks only its first
    			    	// code point, so it relies on dfa53 having seen the whole word.
    			    	mKEYDICT(); 
    			    }
    			    break;
    			case 13 :
    			    {
    			    	mKEYAND(); 
    			    }
    			    break;
    			case 14 :
    			    {
    			    	mKEYOR(); 
    			    }
    			    break;
    			case 15 :
    			    {
    			    	mKEYNOT(); 
    			    }
    			    break;
    			case 16 :
    			    {
    			    	mKEYTRUE(); 
    			    }
    			    break;
    			case 17 :
    			    {
    			    	mKEYFALSE(); 
    			    }
    			    break;
    			case 18 :
    			    {
    			    	mKEYUNDEFINED(); 
    			    }
    			    break;
    			case 19 :
    			    {
    			    	mKEYNEW(); 
    			    }
    			    break;
    			case 20 :
    			    {
    			    	mKEY_IF(); 
    			    }
    			    break;
    			case 21 :
    			    {
    			    	mKEYGOTO(); 
    			    }
    			    break;
    			case 22 :
    			    {
    			    	mKEYRETURN(); 
    			    }
    			    break;
    			case 23 :
    			    {
    			    	mKEYCONTINUE(); 
    			    }
    			    break;
    			case 24 :
    			    {
    			    	mKEYBREAK(); 
    			    }
    			    break;
    			case 25 :
    			    {
    			    	mKEYRAISE(); 
    			    }
    			    break;
    			case 26 :
    			    {
    			    	mKEYIF(); 
    			    }
    			    break;
    			case 27 :
    			    {
    			    	mKEYTHEN(); 
    			    }
    			    break;
    			case 28 :
    			    {
    			    	mKEYELSIF(); 
    			    }
    			    break;
    			case 29 :
    			    {
    			    	mKEYENDIF(); 
    			    }
    			    break;
    			case 30 :
    			    {
    			    	mKEYELSE(); 
    			    }
    			    break;
    			case 31 :
    			    {
    			    	mKEYFOR(); 
    			    }
    			    break;
    			case 32 :
    			    {
    			    	mKEYEACH(); 
    			    }
    			    break;
    			case 33 :
    			    {
    			    	mKEYIN(); 
    			    }
    			    break;
    			case 34 :
    			    {
    			    	mKEYTO(); 
    			    }
    			    break;
    			case 35 :
    			    {
    			    	mKEYWHILE(); 
    			    }
    			    break;
    			case 36 :
    			    {
    			    	mKEYDO(); 
    			    }
    			    break;
    			case 37 :
    			    {
    			    	mKEYENDDO(); 
    			    }
    			    break;
    			case 38 :
    			    {
    			    	mKEYTRY(); 
    			    }
    			    break;
    			case 39 :
    			    {
    			    	mKEYEXCEPT(); 
    			    }
    			    break;
    			case 40 :
    			    {
    			    	mKEYENDTRY(); 
    			    }
    			    break;
    			case 41 :
    			    {
    			    	mKEYEXECUTE(); 
    			    }
    			    break;
    			case 42 :
    			    {
    			    	mKEYVAR(); 
    			    }
    			    break;
    			case 43 :
    			    {
    			    	mKEYENDFUNCTION(); 
    			    }
    			    break;
    			case 44 :
    			    {
    			    	mKEYENDPROCEDURE(); 
    			    }
    			    break;
    			case 45 :
    			    {
    			    	// OPENSLASH and SLASH begin with the same 47; dfa53's choice between cases
    			    	// 45 and 46 decides whether the trailing 10 is consumed.
    			    	mOPENSLASH(); 
    			    }
    			    break;
    			case 46 :
    			    {
    			    	mSLASH(); 
    			    }
    			    break;
    			case 47 :
    			    {
    			    	mBACKSLASH(); 
    			    }
    			    break;
    			case 48 :
    			    {
    			    	// LABEL's leading 126 is what separates it from case 49.
    			    	mLABEL(); 
    			    }
    			    break;
    			case 49 :
    			    {
    			    	// Identifier-shaped input that is not predicted as a keyword lands here;
    			    	// since keyword spellings lie inside ID's character set, the choice
    			    	// between cases 12..44 and 49 rests on dfa53.
    			    	mID(); 
    			    }
    			    break;
    			case 50 :
    			    {
    			    	mINT(); 
    			    }
    			    break;
    			case 51 :
    			    {
    			    	// FLOAT and INT both start with 48..57; dfa53 must see a 46 or an exponent
    			    	// before it predicts case 51.
    			    	mFLOAT(); 
    			    }
    			    break;
    			case 52 :
    			    {
    			    	mCOMMENT(); 
    			    }
    			    break;
    			case 53 :
    			    {
    			    	// Case 53 yields one hidden-channel token per whitespace code point.
    			    	mWS(); 
    			    }
    			    break;
    			case 54 :
    			    {
    			    	mSTRING(); 
    			    }
    			    break;
    			case 55 :
    			    {
    			    	// ENDOPERATOR covers both the 59 code point and the end of input.
    			    	mENDOPERATOR(); 
    			    }
    			    break;
    			case 56 :
    			    {
    			    	// Case 56 is the single-code-point fallback.
    			    	mOTHERSYMBOL(); 
    			    }
    			    break;
    		}
    }
    

    #region DFA

    /// <summary>
    /// Creates the three prediction objects for this instance. Only dfa53 receives a special-state
    /// handler, DFA53_SpecialStateTransition, which it calls for the state its special table flags.
    /// </summary>
    private void InitializeCyclicDFAs()
    {
    	this.dfa1 = new DFA1(this);
    	this.dfa44 = new DFA44(this);
    	this.dfa53 = new DFA53(this, DFA53_SpecialStateTransition);
    }

    /// <summary>
    /// Packed tables for decision 1, expanded once at class initialization by
    /// DFA.UnpackEncodedString. They must stay consistent with each other and with the seven case
    /// labels in mBINARYONLYOPERATOR.
    /// </summary>
    const string DFA1_eotS =
        "\u0003\uffff\u0001\u0007\u0001\u0009\u0005\uffff";
    const string DFA1_eofS =
        "\u000a\uffff";
    const string DFA1_minS =
        "\u0001\u0025\u0002\uffff\u0002\u003d\u0005\uffff";
    const string DFA1_maxS =
        "\u0001\u003e\u0002\uffff\u0001\u003e\u0001\u003d\u0005\uffff";
    /// <summary>
    /// The accept table gives, for each accepting state, the alternative Predict returns, which is
    /// the switch case run in mBINARYONLYOPERATOR.
    /// </summary>
    const string DFA1_acceptS =
        "\u0001\uffff\u0001\u0001\u0001\u0002\u0002\uffff\u0001\u0005\u0001\u0006"+
        "\u0001\u0003\u0001\u0007\u0001\u0004";
    const string DFA1_specialS =
        "\u000a\uffff}>";
    
    /// <summary>
    /// One packed row per DFA state; the empty strings are rows with no outgoing transitions.
    /// </summary>
    static readonly string[] DFA1_transitionS = {
            "\u0001\u0002\u0004\uffff\u0001\u0001\u0011\uffff\u0001\u0003\u0001\uffff"+
            "\u0001\u0004",
			"",
			"",
            "\u0001\u0006\u0001\u0005",
            "\u0001\u0008",
			"",
			"",
			"",
			"",
			""
    };
    
    /// <summary>
    /// Static readonly, so every lexer instance shares these arrays; DFA1's constructor stores
    /// references to them rather than copies.
    /// </summary>
    static readonly short[] DFA1_eot = DFA.UnpackEncodedString(DFA1_eotS);
    static readonly short[] DFA1_eof = DFA.UnpackEncodedString(DFA1_eofS);
    static readonly char[] DFA1_min = DFA.UnpackEncodedStringToUnsignedChars(DFA1_minS);
    static readonly char[] DFA1_max = DFA.UnpackEncodedStringToUnsignedChars(DFA1_maxS);
    static readonly short[] DFA1_accept = DFA.UnpackEncodedString(DFA1_acceptS);
    static readonly short[] DFA1_special = DFA.UnpackEncodedString(DFA1_specialS);
    /// <summary>
    /// Array.ConvertAll unpacks each row of DFA1_transitionS into its own short array.
    /// </summary>
    static readonly short[][] DFA1_transition = System.Array.ConvertAll(DFA1_transitionS, DFA.UnpackEncodedString);
    
    /// <summary>
    /// Binds the shared tables to a recognizer; decisionNumber 1 identifies this decision when the
    /// base DFA reports a failed prediction.
    /// </summary>
    protected class DFA1 : DFA
    {
        public DFA1(BaseRecognizer recognizer)
        {
            this.recognizer = recognizer;
            this.decisionNumber = 1;
            this.eot = DFA1_eot;
            this.eof = DFA1_eof;
            this.min = DFA1_min;
            this.max = DFA1_max;
            this.accept = DFA1_accept;
            this.special = DFA1_special;
            this.transition = DFA1_transition;
        }
    
        /// <summary>
        /// Text of the decision as written in the grammar, available to error reporting through the
        /// base DFA.
        /// </summary>
        override public string Description {
    		get { return "240:1: BINARYONLYOPERATOR : ( '*' | '%' | '<' | '>' | '<>' | '<=' | '>=' );"; }
    	}
    
    }
    
    
    /// <summary>
    /// Packed tables for the FLOAT decision; the alternatives they predict must match the three
    /// case labels in mFLOAT.
    /// </summary>
    const string DFA44_eotS =
        "\u0005\uffff";
    const string DFA44_eofS =
        "\u0005\uffff";
    const string DFA44_minS =
        "\u0002\u002e\u0003\uffff";
    const string DFA44_maxS =
        "\u0001\u0039\u0001\u0065\u0003\uffff";
    const string DFA44_acceptS =
        "\u0002\uffff\u0001\u0002\u0001\u0001\u0001\u0003";
    const string DFA44_specialS =
        "\u0005\uffff}>";
    
    static readonly string[] DFA44_transitionS = {
            "\u0001\u0002\u0001\uffff\u000a\u0001",
            "\u0001\u0003\u0001\uffff\u000a\u0001\u000b\uffff\u0001\u0004\u001f\uffff"+
            "\u0001\u0004",
			"",
			"",
			""
    };
    
    /// <summary>
    /// Unpacked once into static arrays shared by all instances, in the same way as decision 1.
    /// </summary>
    static readonly short[] DFA44_eot = DFA.UnpackEncodedString(DFA44_eotS);
    static readonly short[] DFA44_eof = DFA.UnpackEncodedString(DFA44_eofS);
    static readonly char[] DFA44_min = DFA.UnpackEncodedStringToUnsignedChars(DFA44_minS);
    static readonly char[] DFA44_max = DFA.UnpackEncodedStringToUnsignedChars(DFA44_maxS);
    static readonly short[] DFA44_accept = DFA.UnpackEncodedString(DFA44_acceptS);
    static readonly short[] DFA44_special = DFA.UnpackEncodedString(DFA44_specialS);
    static readonly short[][] DFA44_transition = System.Array.ConvertAll(DFA44_transitionS, DFA.UnpackEncodedString);
    
    /// <summary>
    /// Binds the FLOAT tables to a recognizer with decisionNumber 44.
    /// </summary>
    protected class DFA44 : DFA
    {
        public DFA44(BaseRecognizer recognizer)
        {
            this.recognizer = recognizer;
            this.decisionNumber = 44;
            this.eot = DFA44_eot;
            this.eof = DFA44_eof;
            this.min = DFA44_min;
            this.max = DFA44_max;
            this.accept = DFA44_accept;
            this.special = DFA44_special;
            this.transition = DFA44_transition;
        }
    
        /// <summary>
        /// Lists the three FLOAT forms in the order of their case numbers.
        /// </summary>
        override public string Description {
    		get { return "290:1: FLOAT : ( ( '0' .. '9' )+ '.' ( '0' .. '9' )* ( EXPONENT )? | '.' ( '0' .. '9' )+ ( EXPONENT )? | ( '0' .. '9' )+ EXPONENT );"; }
    	}
    
    }
    
    /// <summary>
    /// Packed tables for the 56-way decision in mTokens; its accept values must match the case
    /// labels there.
    /// </summary>
    const string DFA53_eotS =
        "\u0001\u0032\u0007\uffff\u0001\u003b\u0006\uffff\u0003\u0040\u0001\u0045"+
        "\u0017\u0040\u0001\u0072\u0001\uffff\u0001\u0033\u0001\uffff\u0001\u0075"+
        "\u0001\uffff\u0001\u0033\u0010\uffff\u0001\u0040\u0001\u0079\u0002\u0040"+
        "\u0001\uffff\u0003\u0040\u0001\u0080\u0001\u0081\u0002\u0040\u0001\u0084"+
        "\u0003\u0040\u0001\u008a\u0009\u0040\u0001\u008a\u0006\u0040\u0001\u009e"+
        "\u0001\u0080\u000c\u0040\u0006\uffff\u0001\u0075\u0001\uffff\u0001\u0040"+
        "\u0001\uffff\u0001\u0040\u0001\u0045\u0001\u0081\u0003\u0040\u0002\uffff"+
        "\u0001\u0084\u0001\u00b1\u0001\uffff\u0003\u0040\u0001\u00b5\u0001\u0040"+
        "\u0001\uffff\u0001\u0040\u0001\u00b8\u0002\u0040\u0001\u00bb\u000e\u0040"+
        "\u0001\uffff\u0009\u0040\u0001\u00b8\u0002\u0040\u0001\u00da\u0002\u00db"+
        "\u0003\u0040\u0001\uffff\u0002\u0040\u0001\u00e1\u0001\uffff\u0001\u00e2"+
        "\u0001\u0040\u0001\uffff\u0001\u00e4\u0001\u0040\u0001\uffff\u0001\u0040"+
        "\u0001\u00e7\u0003\u0040\u0001\u00ec\u0008\u0040\u0001\u009e\u0002\u0040"+
        "\u0001\u00f7\u0005\u0040\u0001\u00fd\u0005\u0040\u0001\u0079\u0002\uffff"+
        "\u0002\u0040\u0001\u00f7\u0001\u0040\u0001\u00b1\u0002\uffff\u0001\u00e4"+
        "\u0001\uffff\u0001\u0040\u0001\u00bb\u0001\uffff\u0001\u0040\u0001\u00da"+
        "\u0002\u0040\u0001\uffff\u0002\u0040\u0001\u010d\u0004\u0040\u0001\u0112"+
        "\u0001\u00e2\u0001\u0113\u0001\uffff\u0001\u0114\u0001\u0115\u0003\u0040"+
        "\u0001\uffff\u0004\u0040\u0001\u00ec\u0001\u00e1\u0008\u0040\u0001\u0128"+
        "\u0001\uffff\u0004\u0040\u0004\uffff\u0001\u012d\u0002\u0040\u0001\u0130"+
        "\u000a\u0040\u0001\u00e7\u0002\u0040\u0001\u00b5\u0001\uffff\u0001\u0128"+
        "\u0003\u0040\u0001\uffff\u0002\u0040\u0001\uffff\u0001\u0143\u0005\u0040"+
        "\u0001\u00fd\u0005\u0040\u0001\u0112\u0002\u0040\u0001\u0150\u0002\u0040"+
        "\u0001\uffff\u0006\u0040\u0001\u0113\u0001\u0040\u0001\u015a\u0002\u0040"+
        "\u0001\u0143\u0001\uffff\u0002\u0040\u0001\u0114\u0004\u0040\u0001\u0130"+
        "\u0001\u0040\u0001\uffff\u0001\u0150\u0003\u0040\u0001\u0115\u0005\u0040"+
        "\u0001\u016c\u0004\u0040\u0001\u015a\u0001\u0040\u0001\uffff\u0001\u0172"+
        "\u0001\u012d\u0001\u0040\u0001\u016c\u0001\u0040\u0001\uffff\u0002\u0040"+
        "\u0001\u0172\u0002\u0040\u0001\u010d";
    const string DFA53_eofS =
        "\u0179\uffff";
    /// <summary>
    /// Per-state lowest and highest code points; Predict uses them to index the transition rows.
    /// </summary>
    const string DFA53_minS =
        "\u0001\u0001\u0007\uffff\u0001\u0030\u0006\uffff\u0001\u0049\u0001\u041b"+
        "\u0001\u004e\u0001\u0030\u0001\u0052\u0001\u0045\u0001\u0415\u0001\u0048"+
        "\u0001\u0041\u0001\u041e\u0001\u004e\u0001\u0049\u0001\u004f\u0001\u0415"+
        "\u0001\u0041\u0001\u041e\u0001\u004f\u0001\u0052\u0001\u0046\u0001\u0421"+
        "\u0001\u041e\u0001\u0041\u0001\u0410\u0001\u041b\u0001\u0048\u0001\u0418"+
        "\u0001\u0041\u0001\u000a\u0001\uffff\u0001\u0041\u0001\uffff\u0001\u002e"+
        "\u0001\uffff\u0001\u0000\u0010\uffff\u0001\u0043\u0001\u0030\u0001\u041e"+
        "\u0001\u0044\u0001\uffff\u0001\u0418\u0001\u041a\u0001\u0410\u0002\u0030"+
        "\u0001\u0054\u0001\u0057\u0001\u0030\u0001\u0412\u0001\u0055\u0001\u0045"+
        "\u0001\u0030\u0001\u004c\u0001\u0052\u0001\u0416\u0001\u0044\u0001\u0046"+
        "\u0001\u0421\u0001\u0054\u0001\u0420\u0001\u0415\u0001\u0030\u0001\u0054"+
        "\u0001\u0049\u0002\u0417\u0001\u004e\u0001\u0045\u0002\u0030\u0001\u041b"+
        "\u0001\u0413\u0001\u0053\u0001\u0044\u0002\u0043\u0001\u041d\u0001\u0416"+
        "\u0001\u042f\u0001\u0049\u0001\u041a\u0001\u0052\u0006\uffff\u0001\u002e"+
        "\u0001\uffff\u0001\u0054\u0001\uffff\u0001\u0412\u0002\u0030\u0001\u0418"+
        "\u0001\u041b\u0001\u0427\u0002\uffff\u0002\u0030\u0001\uffff\u0001\u041f"+
        "\u0001\u042b\u0001\u0045\u0001\u0030\u0001\u004e\u0001\uffff\u0001\u0053"+
        "\u0001\u0030\u0001\u042c\u0001\u0045\u0001\u0030\u0001\u041b\u0001\u004f"+
        "\u0001\u0415\u0001\u0414\u0001\u0420\u0001\u0410\u0001\u042b\u0001\u0055"+
        "\u0001\u0053\u0002\u0412\u0001\u041e\u0001\u0054\u0001\u0041\u0001\uffff"+
        "\u0001\u0418\u0001\u0414\u0001\u0045\u0001\u0044\u0001\u0048\u0001\u0045"+
        "\u0001\u0043\u0001\u0415\u0001\u0414\u0001\u0030\u0001\u004c\u0001\u041b"+
        "\u0003\u0030\u0001\u041d\u0001\u042e\u0001\u0415\u0001\uffff\u0001\u0420"+
        "\u0001\u0419\u0001\u0030\u0001\uffff\u0001\u0030\u0001\u0045\u0001\uffff"+
        "\u0001\u0030\u0001\u0046\u0001\uffff\u0001\u0418\u0001\u0030\u0001\u0419"+
        "\u0001\u041e\u0001\u0412\u0001\u0030\u0001\u0422\u0001\u0052\u0001\u0045"+
        "\u0001\u0420\u0001\u0410\u0001\u041b\u0001\u0049\u0001\u004b\u0001\u0030"+
        "\u0001\u0410\u0001\u0046\u0001\u0030\u0001\u0046\u0001\u004f\u0001\u0052"+
        "\u0001\u0055\u0001\u0052\u0001\u0030\u0001\u0050\u0001\u0055\u0001\u0426"+
        "\u0001\u041e\u0001\u0045\u0001\u0030\u0002\uffff\u0001\u0410\u0001\u0427"+
        "\u0001\u0030\u0001\u0415\u0001\u0030\u0002\uffff\u0001\u0030\u0001\uffff"+
        "\u0001\u0049\u0001\u0030\u0001\uffff\u0001\u0422\u0001\u0030\u0001\u041b"+
        "\u0001\u0410\u0001\uffff\u0001\u041a\u0001\u004e\u0001\u0030\u0001\u0410"+
        "\u0001\u0422\u0001\u041d\u0001\u004e\u0003\u0030\u0001\uffff\u0002\u0030"+
        "\u0001\u0059\u0001\u004e\u0001\u004f\u0001\uffff\u0002\u0054\u0001\u0415"+
        "\u0001\u0413\u0002\u0030\u0001\u0415\u0001\u0421\u0001\u0414\u0001\u004e"+
        "\u0001\u0418\u0001\u0416\u0001\u0422\u0001\u0410\u0001\u0030\u0001\uffff"+
        "\u0001\u0422\u0001\u042c\u0001\u0418\u0001\u0055\u0004\uffff\u0001\u0030"+
        "\u0002\u0043\u0001\u0030\u0001\u0045\u0001\u0421\u0001\u0418\u0001\u041e"+
        "\u0001\u0423\u0001\u041e\u0001\u041d\u0001\u041b\u0001\u0415\u0001\u0045"+
        "\u0001\u0030\u0001\u0418\u0001\u042c\u0001\u0030\u0001\uffff\u0001\u0030"+
        "\u0001\u0418\u0001\u0422\u0001\u0045\u0001\uffff\u0001\u0054\u0001\u0045"+
        "\u0001\uffff\u0001\u0030\u0001\u041b\u0001\u041a\u0001\u041f\u0001\u041e"+
        "\u0001\u041d\u0001\u0030\u0002\u0418\u0001\u041b\u0001\u0044\u0001\u0422"+
        "\u0001\u0030\u0001\u0421\u0001\u042c\u0001\u0030\u0001\u0049\u0001\u0044"+
        "\u0001\uffff\u0001\u0418\u0001\u041b\u0001\u042b\u0001\u0426\u0001\u041a"+
        "\u0001\u0415\u0001\u0030\u0001\u0415\u0001\u0030\u0001\u042c\u0001\u041a"+
        "\u0001\u0030\u0001\uffff\u0001\u004f\u0001\u0055\u0001\u0030\u0001\u0410"+
        "\u0001\u0422\u0001\u0415\u0001\u0426\u0001\u0030\u0001\u041d\u0001\uffff"+
        "\u0001\u0030\u0001\u041b\u0001\u004e\u0001\u0052\u0001\u0030\u0001\u041a"+
        "\u0001\u0414\u0001\u0418\u0001\u041e\u0001\u042e\u0001\u0030\u0001\u0045"+
        "\u0001\u0418\u0001\u0423\u0001\u0418\u0001\u0030\u0001\u0427\u0001\uffff"+
        "\u0002\u0030\u0001\u0420\u0001\u0030\u0001\u0415\u0001\uffff\u0001\u042b"+
        "\u0001\u041d\u0001\u0030\u0001\u0418\u0001\u0415\u0001\u0030";
    const string DFA53_maxS =
        "\u0001\uffff\u0007\uffff\u0001\u0039\u0006\uffff\u0001\u006f\u0001\u043b"+
        "\u0001\u006e\u0001\u0451\u0001\u0072\u0001\u006f\u0001\u043e\u0001\u0072"+
        "\u0001\u006f\u0001\u043e\u0001\u006e\u0001\u0435\u0001\u006f\u0001\u0440"+
        "\u0001\u0065\u0001\u044b\u0001\u006f\u0001\u0072\u0001\u006e\u0001\u0441"+
        "\u0001\u043e\u0001\u0078\u0001\u043e\u0001\u043b\u0001\u0068\u0001\u0438"+
        "\u0001\u0061\u0001\u002f\u0001\uffff\u0001\u0451\u0001\uffff\u0001\u0065"+
        "\u0001\uffff\u0001\uffff\u0010\uffff\u0001\u0063\u0001\u0451\u0001\u043e"+
        "\u0001\u0064\u0001\uffff\u0001\u0438\u0001\u0442\u0001\u0430\u0002\u0451"+
        "\u0001\u0074\u0001\u0077\u0001\u0451\u0001\u0432\u0001\u0079\u0001\u0065"+
        "\u0001\u0451\u0001\u006c\u0001\u0072\u0001\u0436\u0001\u0064\u0001\u0066"+
        "\u0001\u0441\u0001\u0074\u0001\u0440\u0001\u043e\u0001\u0451\u0001\u0074"+
        "\u0001\u0069\u0001\u0437\u0001\u043f\u0001\u006e\u0001\u0065\u0002\u0451"+
        "\u0001\u043b\u0001\u0433\u0001\u0073\u0001\u0064\u0001\u0063\u0001\u0065"+
        "\u0001\u043d\u0001\u0436\u0001\u044f\u0001\u0069\u0001\u043a\u0001\u0072"+
        "\u0006\uffff\u0001\u0065\u0001\uffff\u0001\u0074\u0001\uffff\u0001\u0432"+
        "\u0002\u0451\u0001\u0438\u0001\u043b\u0001\u0447\u0002\uffff\u0002\u0451"+
        "\u0001\uffff\u0001\u043f\u0001\u044b\u0001\u0065\u0001\u0451\u0001\u006e"+
        "\u0001\uffff\u0001\u0073\u0001\u0451\u0001\u044c\u0001\u0065\u0001\u0451"+
        "\u0001\u043b\u0001\u006f\u0001\u0435\u0001\u0434\u0001\u0440\u0001\u0430"+
        "\u0001\u044b\u0001\u0075\u0001\u0073\u0002\u0432\u0001\u043e\u0001\u0074"+
        "\u0001\u0061\u0001\uffff\u0001\u0438\u0001\u0434\u0001\u0069\u0001\u0074"+
        "\u0001\u0068\u0001\u0065\u0001\u0063\u0001\u0435\u0001\u0434\u0001\u0451"+
        "\u0001\u006c\u0001\u043b\u0003\u0451\u0001\u043d\u0001\u044e\u0001\u0435"+
        "\u0001\uffff\u0001\u0440\u0001\u0439\u0001\u0451\u0001\uffff\u0001\u0451"+
        "\u0001\u0065\u0001\uffff\u0001\u0451\u0001\u0066\u0001\uffff\u0001\u0438"+
        "\u0001\u0451\u0001\u043c\u0001\u043e\u0001\u0432\u0001\u0451\u0001\u0442"+
        "\u0001\u0072\u0001\u0065\u0001\u0440\u0001\u0430\u0001\u043b\u0001\u0069"+
        "\u0001\u006b\u0001\u0451\u0001\u0430\u0001\u0066\u0001\u0451\u0001\u0066"+
        "\u0001\u006f\u0001\u0072\u0001\u0075\u0001\u0072\u0001\u0451\u0001\u0070"+
        "\u0001\u0075\u0001\u0446\u0001\u043e\u0001\u0065\u0001\u0451\u0002\uffff"+
        "\u0001\u0430\u0001\u0447\u0001\u0451\u0001\u0435\u0001\u0451\u0002\uffff"+
        "\u0001\u0451\u0001\uffff\u0001\u0069\u0001\u0451\u0001\uffff\u0001\u0442"+
        "\u0001\u0451\u0001\u043b\u0001\u0430\u0001\uffff\u0001\u043a\u0001\u006e"+
        "\u0001\u0451\u0001\u0430\u0001\u0442\u0001\u043d\u0001\u006e\u0003\u0451"+
        "\u0001\uffff\u0002\u0451\u0001\u0079\u0001\u006e\u0001\u006f\u0001\uffff"+
        "\u0002\u0074\u0001\u0446\u0001\u0433\u0002\u0451\u0001\u0435\u0001\u0441"+
        "\u0001\u0434\u0001\u006e\u0001\u0438\u0001\u0436\u0001\u0442\u0001\u0430"+
        "\u0001\u0451\u0001\uffff\u0001\u0442\u0001\u044c\u0001\u0438\u0001\u0075"+
        "\u0004\uffff\u0001\u0451\u0002\u0063\u0001\u0451\u0001\u0065\u0001\u0441"+
        "\u0001\u0438\u0001\u0440\u0001\u0443\u0001\u043e\u0001\u043d\u0001\u043b"+
        "\u0001\u0435\u0001\u0065\u0001\u0451\u0001\u0438\u0001\u044c\u0001\u0451"+
        "\u0001\uffff\u0001\u0451\u0001\u0438\u0001\u0442\u0001\u0065\u0001\uffff"+
        "\u0001\u0074\u0001\u0065\u0001\uffff\u0001\u0451\u0001\u043b\u0001\u043a"+
        "\u0001\u043f\u0001\u043e\u0001\u043d\u0001\u0451\u0002\u0438\u0001\u043b"+
        "\u0001\u0064\u0001\u0442\u0001\u0451\u0001\u0441\u0001\u044c\u0001\u0451"+
        "\u0001\u0069\u0001\u0064\u0001\uffff\u0001\u0438\u0001\u043b\u0001\u044b"+
        "\u0001\u0446\u0001\u043a\u0001\u0435\u0001\u0451\u0001\u0435\u0001\u0451"+
        "\u0001\u044c\u0001\u043a\u0001\u0451\u0001\uffff\u0001\u006f\u0001\u0075"+
        "\u0001\u0451\u0001\u0430\u0001\u0442\u0001\u0435\u0001\u0446\u0001\u0451"+
        "\u0001\u043d\u0001\uffff\u0001\u0451\u0001\u043b\u0001\u006e\u0001\u0072"+
        "\u0001\u0451\u0001\u043a\u0001\u0434\u0001\u0438\u0001\u043e\u0001\u044e"+
        "\u0001\u0451\u0001\u0065\u0001\u0438\u0001\u0443\u0001\u0438\u0001\u0451"+
        "\u0001\u0447\u0001\uffff\u0002\u0451\u0001\u0440\u0001\u0451\u0001\u0435"+
        "\u0001\uffff\u0001\u044b\u0001\u043d\u0001\u0451\u0001\u0438\u0001\u0435"+
        "\u0001\u0451";
    /// <summary>
    /// Accept values for the states where prediction ends; they are the 1..56 alternatives mTokens
    /// switches on.
    /// </summary>
    const string DFA53_acceptS =
        "\u0001\uffff\u0001\u0001\u0001\u0002\u0001\u0003\u0001\u0004\u0001\u0005"+
        "\u0001\u0006\u0001\u0007\u0001\uffff\u0001\u0009\u0004\u000a\u0001\u000b"+
        "\u001c\uffff\u0001\u002f\u0001\uffff\u0001\u0031\u0001\uffff\u0001\u0035"+
        "\u0001\uffff\u0002\u0037\u0001\u0038\u0001\u0001\u0001\u0002\u0001\u0003"+
        "\u0001\u0004\u0001\u0005\u0001\u0006\u0001\u0007\u0001\u0008\u0001\u0033"+
        "\u0001\u0009\u0001\u000a\u0001\u000b\u0001\u0031\u0004\uffff\u0001\u000d"+
        "\u002a\uffff\u0001\u0034\u0001\u002d\u0001\u002e\u0001\u002f\u0001\u0030"+
        "\u0001\u0032\u0001\uffff\u0001\u0036\u0001\uffff\u0001\u0024\u0006\uffff"+
        "\u0001\u0021\u0001\u000e\u0002\uffff\u0001\u000f\u0005\uffff\u0001\u0022"+
        "\u0013\uffff\u0001\u001a\u0012\uffff\u0001\u0013\u0003\uffff\u0001\u0026"+
        "\u0002\uffff\u0001\u001f\u0002\uffff\u0001\u0014\u001e\uffff\u0001\u002a"+
        "\u0001\u000c\u0005\uffff\u0001\u0010\u0001\u001b\u0001\uffff\u0001\u0011"+
        "\u0002\uffff\u0001\u0015\u0004\uffff\u0001\u0023\u000a\uffff\u0001\u001e"+
        "\u0005\uffff\u0001\u0020\u000f\uffff\u0001\u0019\u0004\uffff\u0001\u0018"+
        "\u0001\u001c\u0001\u001d\u0001\u0025\u0012\uffff\u0001\u0016\u0004\uffff"+
        "\u0001\u0028\u0002\uffff\u0001\u0027\u0012\uffff\u0001\u0029\u000c\uffff"+
        "\u0001\u0017\u0009\uffff\u0001\u0012\u0011\uffff\u0001\u002b\u0005\uffff"+
        "\u0001\u002c\u0006\uffff";
    /// <summary>
    /// Marks the states whose next step is computed by DFA53_SpecialStateTransition instead of the
    /// packed rows.
    /// </summary>
    const string DFA53_specialS =
        "\u0030\uffff\u0001\u0000\u0148\uffff}>";
    /// <summary>
    /// One packed row per DFA53 state, unpacked below with Array.ConvertAll like the smaller
    /// tables.
    /// </summary>
    static readonly string[] DFA53_transitionS = {
            "\u0008\u0033\u0002\u002f\u0002\u0033\u0001\u002f\u0012\u0033\u0001\u002f"+
            "\u0001\u0033\u0001\u0030\u0002\u0033\u0001\u000b\u0002\u0033\u0001\u0002"+
            "\u0001\u0003\u0001\u000a\u0001\u0009\u0001\u0004\u0001\u0009\u0001\u0008"+
            "\u0001\u002a\u000a\u002e\u0001\u0001\u0001\u0031\u0001\u000c\u0001\u000e"+
            "\u0001\u000d\u0001\u0005\u0001\u0033\u0001\u0011\u0001\u0020\u0001\u001f"+
            "\u0001\u000f\u0001\u0024\u0001\u0017\u0001\u001b\u0001\u002d\u0001\u0021"+
            "\u0004\u002d\u0001\u0014\u0001\u0013\u0002\u002d\u0001\u001d\u0001\u002d"+
            "\u0001\u0016\u0001\u0019\u0001\u0029\u0001\u0027\u0003\u002d\u0001\u0006"+
            "\u0001\u002b\u0001\u0007\u0001\u0033\u0001\u001a\u0001\u0033\u0001\u0011"+
            "\u0001\u0020\u0001\u001f\u0001\u000f\u0001\u0024\u0001\u0017\u0001\u001b"+
            "\u0001\u002d\u0001\u0021\u0004\u002d\u0001\u0014\u0001\u0013\u0002\u002d"+
            "\u0001\u001d\u0001\u002d\u0001\u0016\u0001\u0019\u0001\u0029\u0001\u0027"+
            "\u0003\u002d\u0003\u0033\u0001\u002c\u0382\u0033\u0001\u002d\u000e\u0033"+
            "\u0002\u002d\u0001\u001e\u0001\u002d\u0001\u0026\u0001\u0022\u0002\u002d"+
            "\u0001\u0012\u0001\u002d\u0001\u0025\u0001\u0018\u0001\u002d\u0001\u0015"+
            "\u0001\u002d\u0001\u001c\u0001\u002d\u0001\u0010\u0001\u0023\u0003\u002d"+
            "\u0001\u0028\u000b\u002d\u0001\u001e\u0001\u002d\u0001\u0026\u0001\u0022"+
            "\u0002\u002d\u0001\u0012\u0001\u002d\u0001\u0025\u0001\u0018\u0001\u002d"+
            "\u0001\u0015\u0001\u002d\u0001\u001c\u0001\u002d\u0001\u0010\u0001\u0023"+
            "\u0003\u002d\u0001\u0028\u0009\u002d\u0001\u0033\u0001\u002d\ufbae\u0033",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "\n<",
            "",
            "",
            "",
            "",
            "",
            "",
            "\u0001\u0041\u0005\uffff\u0001\u0042\u0019\uffff\u0001\u0041\u0005\uffff"+
            "\u0001\u0042",
            "\u0001\u0043\u001f\uffff\u0001\u0043",
            "\u0001\u0044\u001f\uffff\u0001\u0044",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0007\u0040\u0001\u0049"+
            "\u0003\u0040\u0001\u0046\u0001\u0040\u0001\u0048\u0003\u0040\u0001\u0047"+
            "\u0015\u0040\u0001\u0049\u0003\u0040\u0001\u0046\u0001\u0040\u0001\u0048"+
            "\u0003\u0040\u0001\u0047\u000e\u0040\u0001\uffff\u0001\u0040",
            "\u0001\u004a\u001f\uffff\u0001\u004a",
            "\u0001\u004c\u0009\uffff\u0001\u004b\u0015\uffff\u0001\u004c\u0009\uffff"+
            "\u0001\u004b",
            "\u0001\u004d\u0008\uffff\u0001\u004e\u0016\uffff\u0001\u004d\u0008\uffff"+
            "\u0001\u004e",
            "\u0001\u0050\u0006\uffff\u0001\u0051\u0002\uffff\u0001\u004f\u0015\uffff"+
            "\u0001\u0050\u0006\uffff\u0001\u0051\u0002\uffff\u0001\u004f",
            "\u0001\u0052\u000d\uffff\u0001\u0053\u0011\uffff\u0001\u0052\u000d\uffff"+
            "\u0001\u0053",
            "\u0001\u0054\u001f\uffff\u0001\u0054",
            "\u0001\u0055\u001f\uffff\u0001\u0055",
            "\u0001\u0056\u001f\uffff\u0001\u0056\u03ab\uffff\u0001\u0057\u001f\uffff"+
            "\u0001\u0057",
            "\u0001\u0058\u001f\uffff\u0001\u0058",
            "\u0001\u0059\u0008\uffff\u0001\u005b\u0001\uffff\u0001\u005a\u0014\uffff"+
            "\u0001\u0059\u0008\uffff\u0001\u005b\u0001\uffff\u0001\u005a",
            "\u0001\u005d\u0003\uffff\u0001\u005c\u001b\uffff\u0001\u005d\u0003\uffff"+
            "\u0001\u005c",
            "\u0001\u005e\u000c\uffff\u0001\u005f\u0012\uffff\u0001\u005e\u000c\uffff"+
            "\u0001\u005f",
            "\u0001\u0060\u001f\uffff\u0001\u0060",
            "\u0001\u0061\u001f\uffff\u0001\u0061",
            "\u0001\u0062\u0007\uffff\u0001\u0063\u0017\uffff\u0001\u0062\u0007\uffff"+
            "\u0001\u0063",
            "\u0001\u0064\u001f\uffff\u0001\u0064",
            "\u0001\u0065\u001f\uffff\u0001\u0065",
            "\u0001\u0068\u000a\uffff\u0001\u0066\u0001\uffff\u0001\u0067\u0009\uffff"+
            "\u0001\u0069\u0008\uffff\u0001\u0068\u000a\uffff\u0001\u0066\u0001\uffff"+
            "\u0001\u0067\u0009\uffff\u0001\u0069",
            "\u0001\u006b\u000d\uffff\u0001\u006a\u0011\uffff\u0001\u006b\u000d\uffff"+
            "\u0001\u006a",
            "\u0001\u006c\u001f\uffff\u0001\u006c",
            "\u0001\u006d\u001f\uffff\u0001\u006d",
            "\u0001\u006e\u001f\uffff\u0001\u006e",
            "\u0001\u006f\u001f\uffff\u0001\u006f",
            "\u0001\u0071\u0002\uffff\u0001\u0071\u0021\uffff\u0001\u0070", "",
            "\u001a\u0074\u0004\uffff\u0001\u0074\u0001\uffff\u001a\u0074\u0386\uffff"+
            "\u0001\u0074\u000e\uffff\u0040\u0074\u0001\uffff\u0001\u0074", "",
            "\u0001\u003c\u0001\uffff\u000a\u0076\u000b\uffff\u0001\u003c\u001f\uffff"+
            "\u0001\u003c", "",
            "\0w",
            "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "",
            "\u0001\u0078\u001f\uffff\u0001\u0078",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u007a\u001f\uffff\u0001\u007a",
            "\u0001\u007b\u001f\uffff\u0001\u007b",
            "",
            "\u0001\u007c\u001f\uffff\u0001\u007c",
            "\u0001\u007e\u0007\uffff\u0001\u007d\u0017\uffff\u0001\u007e\u0007\uffff"+
            "\u0001\u007d",
            "\u0001\u007f\u001f\uffff\u0001\u007f",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0082\u001f\uffff\u0001\u0082",
            "\u0001\u0083\u001f\uffff\u0001\u0083",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u000e\u0040\u0001\u0085"+
            "\u001f\u0040\u0001\u0085\u0011\u0040\u0001\uffff\u0001\u0040",
            "\u0001\u0086\u001f\uffff\u0001\u0086",
            "\u0001\u0087\u0003\uffff\u0001\u0088\u001b\uffff\u0001\u0087\u0003\uffff"+
            "\u0001\u0088",
            "\u0001\u0089\u001f\uffff\u0001\u0089",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u008b\u001f\uffff\u0001\u008b",
            "\u0001\u008c\u001f\uffff\u0001\u008c",
            "\u0001\u008d\u001f\uffff\u0001\u008d",
            "\u0001\u008e\u001f\uffff\u0001\u008e",
            "\u0001\u008f\u001f\uffff\u0001\u008f",
            "\u0001\u0090\u001f\uffff\u0001\u0090",
            "\u0001\u0091\u001f\uffff\u0001\u0091",
            "\u0001\u0092\u001f\uffff\u0001\u0092",
            "\u0001\u0094\u0008\uffff\u0001\u0093\u0016\uffff\u0001\u0094\u0008\uffff"+
            "\u0001\u0093",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u000a\u0040\u0001\u0095"+
            "\u0004\u0040\u0001\u0096\u001a\u0040\u0001\u0095\u0004\u0040\u0001\u0096"+
            "\u0010\u0040\u0001\uffff\u0001\u0040",
            "\u0001\u0097\u001f\uffff\u0001\u0097",
            "\u0001\u0098\u001f\uffff\u0001\u0098",
            "\u0001\u0099\u001f\uffff\u0001\u0099",
            "\u0001\u009a\u0007\uffff\u0001\u009b\u0017\uffff\u0001\u009a\u0007\uffff"+
            "\u0001\u009b",
            "\u0001\u009c\u001f\uffff\u0001\u009c",
            "\u0001\u009d\u001f\uffff\u0001\u009d",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u009f\u001f\uffff\u0001\u009f",
            "\u0001\u00a0\u001f\uffff\u0001\u00a0",
            "\u0001\u00a1\u001f\uffff\u0001\u00a1",
            "\u0001\u00a2\u001f\uffff\u0001\u00a2",
            "\u0001\u00a3\u001f\uffff\u0001\u00a3",
            "\u0001\u00a4\u0001\uffff\u0001\u00a5\u001d\uffff\u0001\u00a4\u0001\uffff"+
            "\u0001\u00a5",
            "\u0001\u00a6\u001f\uffff\u0001\u00a6",
            "\u0001\u00a7\u001f\uffff\u0001\u00a7",
            "\u0001\u00a8\u001f\uffff\u0001\u00a8",
            "\u0001\u00a9\u001f\uffff\u0001\u00a9",
            "\u0001\u00aa\u001f\uffff\u0001\u00aa",
            "\u0001\u00ab\u001f\uffff\u0001\u00ab", "", "", "", "", "", "",
            "\u0001\u003c\u0001\uffff\u000a\u0076\u000b\uffff\u0001\u003c\u001f\uffff"+
            "\u0001\u003c",
            "",
            "\u0001\u00ac\u001f\uffff\u0001\u00ac", "",
            "\u0001\u00ad\u001f\uffff\u0001\u00ad",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00ae\u001f\uffff\u0001\u00ae",
            "\u0001\u00af\u001f\uffff\u0001\u00af",
            "\u0001\u00b0\u001f\uffff\u0001\u00b0", "",
            "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "",
            "\u0001\u00b2\u001f\uffff\u0001\u00b2",
            "\u0001\u00b3\u001f\uffff\u0001\u00b3",
            "\u0001\u00b4\u001f\uffff\u0001\u00b4",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00b6\u001f\uffff\u0001\u00b6", "",
            "\u0001\u00b7\u001f\uffff\u0001\u00b7",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00b9\u001f\uffff\u0001\u00b9",
            "\u0001\u00ba\u001f\uffff\u0001\u00ba",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00bc\u001f\uffff\u0001\u00bc",
            "\u0001\u00bd\u001f\uffff\u0001\u00bd",
            "\u0001\u00be\u001f\uffff\u0001\u00be",
            "\u0001\u00bf\u001f\uffff\u0001\u00bf",
            "\u0001\u00c0\u001f\uffff\u0001\u00c0",
            "\u0001\u00c1\u001f\uffff\u0001\u00c1",
            "\u0001\u00c2\u001f\uffff\u0001\u00c2",
            "\u0001\u00c3\u001f\uffff\u0001\u00c3",
            "\u0001\u00c4\u001f\uffff\u0001\u00c4",
            "\u0001\u00c5\u001f\uffff\u0001\u00c5",
            "\u0001\u00c6\u001f\uffff\u0001\u00c6",
            "\u0001\u00c7\u001f\uffff\u0001\u00c7",
            "\u0001\u00c8\u001f\uffff\u0001\u00c8",
            "\u0001\u00c9\u001f\uffff\u0001\u00c9", "",
            "\u0001\u00ca\u001f\uffff\u0001\u00ca",
            "\u0001\u00cb\u001f\uffff\u0001\u00cb",
            "\u0001\u00cd\u0003\uffff\u0001\u00cc\u001b\uffff\u0001\u00cd\u0003\uffff"+
            "\u0001\u00cc",
            "\u0001\u00cf\u0001\uffff\u0001\u00d1\u0002\uffff\u0001\u00ce\u0006\uffff"+
            "\u0001\u00d2\u0003\uffff\u0001\u00d0\u000f\uffff\u0001\u00cf\u0001\uffff"+
            "\u0001\u00d1\u0002\uffff\u0001\u00ce\u0006\uffff\u0001\u00d2\u0003\uffff"+
            "\u0001\u00d0",
            "\u0001\u00d3\u001f\uffff\u0001\u00d3",
            "\u0001\u00d4\u001f\uffff\u0001\u00d4",
            "\u0001\u00d5\u001f\uffff\u0001\u00d5",
            "\u0001\u00d6\u001f\uffff\u0001\u00d6",
            "\u0001\u00d7\u001f\uffff\u0001\u00d7",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00d8\u001f\uffff\u0001\u00d8",
            "\u0001\u00d9\u001f\uffff\u0001\u00d9",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00dc\u001f\uffff\u0001\u00dc",
            "\u0001\u00dd\u001f\uffff\u0001\u00dd",
            "\u0001\u00de\u001f\uffff\u0001\u00de", "",
            "\u0001\u00df\u001f\uffff\u0001\u00df",
            "\u0001\u00e0\u001f\uffff\u0001\u00e0",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00e3\u001f\uffff\u0001\u00e3", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00e5\u001f\uffff\u0001\u00e5", "",
            "\u0001\u00e6\u001f\uffff\u0001\u00e6",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00e8\u0002\uffff\u0001\u00e9\u001c\uffff\u0001\u00e8\u0002\uffff"+
            "\u0001\u00e9",
            "\u0001\u00ea\u001f\uffff\u0001\u00ea",
            "\u0001\u00eb\u001f\uffff\u0001\u00eb",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00ed\u001f\uffff\u0001\u00ed",
            "\u0001\u00ee\u001f\uffff\u0001\u00ee",
            "\u0001\u00ef\u001f\uffff\u0001\u00ef",
            "\u0001\u00f0\u001f\uffff\u0001\u00f0",
            "\u0001\u00f1\u001f\uffff\u0001\u00f1",
            "\u0001\u00f2\u001f\uffff\u0001\u00f2",
            "\u0001\u00f3\u001f\uffff\u0001\u00f3",
            "\u0001\u00f4\u001f\uffff\u0001\u00f4",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00f5\u001f\uffff\u0001\u00f5",
            "\u0001\u00f6\u001f\uffff\u0001\u00f6",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00f8\u001f\uffff\u0001\u00f8",
            "\u0001\u00f9\u001f\uffff\u0001\u00f9",
            "\u0001\u00fa\u001f\uffff\u0001\u00fa",
            "\u0001\u00fb\u001f\uffff\u0001\u00fb",
            "\u0001\u00fc\u001f\uffff\u0001\u00fc",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u00fe\u001f\uffff\u0001\u00fe",
            "\u0001\u00ff\u001f\uffff\u0001\u00ff",
            "\u0001\u0100\u001f\uffff\u0001\u0100",
            "\u0001\u0101\u001f\uffff\u0001\u0101",
            "\u0001\u0102\u001f\uffff\u0001\u0102",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "",
            "",
            "\u0001\u0103\u001f\uffff\u0001\u0103",
            "\u0001\u0104\u001f\uffff\u0001\u0104",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0005\u0040\u0001\u0105"+
            "\u001f\u0040\u0001\u0105\u001a\u0040\u0001\uffff\u0001\u0040",
            "\u0001\u0106\u001f\uffff\u0001\u0106",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "",
            "\u0001\u0107\u001f\uffff\u0001\u0107",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "",
            "\u0001\u0108\u001f\uffff\u0001\u0108",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0109\u001f\uffff\u0001\u0109",
            "\u0001\u010a\u001f\uffff\u0001\u010a", "",
            "\u0001\u010b\u001f\uffff\u0001\u010b",
            "\u0001\u010c\u001f\uffff\u0001\u010c",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u010e\u001f\uffff\u0001\u010e",
            "\u0001\u010f\u001f\uffff\u0001\u010f",
            "\u0001\u0110\u001f\uffff\u0001\u0110",
            "\u0001\u0111\u001f\uffff\u0001\u0111",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0116\u001f\uffff\u0001\u0116",
            "\u0001\u0117\u001f\uffff\u0001\u0117",
            "\u0001\u0118\u001f\uffff\u0001\u0118", "",
            "\u0001\u0119\u001f\uffff\u0001\u0119",
            "\u0001\u011a\u001f\uffff\u0001\u011a",
            "\u0001\u011b\u0009\uffff\u0001\u011d\u0004\uffff\u0001\u011e\u0001\uffff"+
            "\u0001\u011c\u000e\uffff\u0001\u011b\u0009\uffff\u0001\u011d\u0004\uffff"+
            "\u0001\u011e\u0001\uffff\u0001\u011c",
            "\u0001\u011f\u001f\uffff\u0001\u011f",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0120\u001f\uffff\u0001\u0120",
            "\u0001\u0121\u001f\uffff\u0001\u0121",
            "\u0001\u0122\u001f\uffff\u0001\u0122",
            "\u0001\u0123\u001f\uffff\u0001\u0123",
            "\u0001\u0124\u001f\uffff\u0001\u0124",
            "\u0001\u0125\u001f\uffff\u0001\u0125",
            "\u0001\u0126\u001f\uffff\u0001\u0126",
            "\u0001\u0127\u001f\uffff\u0001\u0127",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "",
            "\u0001\u0129\u001f\uffff\u0001\u0129",
            "\u0001\u012a\u001f\uffff\u0001\u012a",
            "\u0001\u012b\u001f\uffff\u0001\u012b",
            "\u0001\u012c\u001f\uffff\u0001\u012c", "", "", "", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u012e\u001f\uffff\u0001\u012e",
            "\u0001\u012f\u001f\uffff\u0001\u012f",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0131\u001f\uffff\u0001\u0131",
            "\u0001\u0132\u001f\uffff\u0001\u0132",
            "\u0001\u0133\u001f\uffff\u0001\u0133",
            "\u0001\u0134\u0001\uffff\u0001\u0135\u001d\uffff\u0001\u0134\u0001\uffff"+
            "\u0001\u0135",
            "\u0001\u0136\u001f\uffff\u0001\u0136",
            "\u0001\u0137\u001f\uffff\u0001\u0137",
            "\u0001\u0138\u001f\uffff\u0001\u0138",
            "\u0001\u0139\u001f\uffff\u0001\u0139",
            "\u0001\u013a\u001f\uffff\u0001\u013a",
            "\u0001\u013b\u001f\uffff\u0001\u013b",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u013c\u001f\uffff\u0001\u013c",
            "\u0001\u013d\u001f\uffff\u0001\u013d",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u013e\u001f\uffff\u0001\u013e",
            "\u0001\u013f\u001f\uffff\u0001\u013f",
            "\u0001\u0140\u001f\uffff\u0001\u0140", "",
            "\u0001\u0141\u001f\uffff\u0001\u0141",
            "\u0001\u0142\u001f\uffff\u0001\u0142", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0144\u001f\uffff\u0001\u0144",
            "\u0001\u0145\u001f\uffff\u0001\u0145",
            "\u0001\u0146\u001f\uffff\u0001\u0146",
            "\u0001\u0147\u001f\uffff\u0001\u0147",
            "\u0001\u0148\u001f\uffff\u0001\u0148",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0149\u001f\uffff\u0001\u0149",
            "\u0001\u014a\u001f\uffff\u0001\u014a",
            "\u0001\u014b\u001f\uffff\u0001\u014b",
            "\u0001\u014c\u001f\uffff\u0001\u014c",
            "\u0001\u014d\u001f\uffff\u0001\u014d",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u014e\u001f\uffff\u0001\u014e",
            "\u0001\u014f\u001f\uffff\u0001\u014f",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0151\u001f\uffff\u0001\u0151",
            "\u0001\u0152\u001f\uffff\u0001\u0152", "",
            "\u0001\u0153\u001f\uffff\u0001\u0153",
            "\u0001\u0154\u001f\uffff\u0001\u0154",
            "\u0001\u0155\u001f\uffff\u0001\u0155",
            "\u0001\u0156\u001f\uffff\u0001\u0156",
            "\u0001\u0157\u001f\uffff\u0001\u0157",
            "\u0001\u0158\u001f\uffff\u0001\u0158",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0159\u001f\uffff\u0001\u0159",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u015b\u001f\uffff\u0001\u015b",
            "\u0001\u015c\u001f\uffff\u0001\u015c",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040", "",
            "\u0001\u015d\u001f\uffff\u0001\u015d",
            "\u0001\u015e\u001f\uffff\u0001\u015e",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u015f\u001f\uffff\u0001\u015f",
            "\u0001\u0160\u001f\uffff\u0001\u0160",
            "\u0001\u0161\u001f\uffff\u0001\u0161",
            "\u0001\u0162\u001f\uffff\u0001\u0162",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0163\u001f\uffff\u0001\u0163", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0164\u001f\uffff\u0001\u0164",
            "\u0001\u0165\u001f\uffff\u0001\u0165",
            "\u0001\u0166\u001f\uffff\u0001\u0166",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0167\u001f\uffff\u0001\u0167",
            "\u0001\u0168\u001f\uffff\u0001\u0168",
            "\u0001\u0169\u001f\uffff\u0001\u0169",
            "\u0001\u016a\u001f\uffff\u0001\u016a",
            "\u0001\u016b\u001f\uffff\u0001\u016b",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u016d\u001f\uffff\u0001\u016d",
            "\u0001\u016e\u001f\uffff\u0001\u016e",
            "\u0001\u016f\u001f\uffff\u0001\u016f",
            "\u0001\u0170\u001f\uffff\u0001\u0170",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0171\u001f\uffff\u0001\u0171", "",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0173\u001f\uffff\u0001\u0173",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0174\u001f\uffff\u0001\u0174", "",
            "\u0001\u0175\u001f\uffff\u0001\u0175",
            "\u0001\u0176\u001f\uffff\u0001\u0176",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040",
            "\u0001\u0177\u001f\uffff\u0001\u0177",
            "\u0001\u0178\u001f\uffff\u0001\u0178",
            "\u000a\u0040\u0007\uffff\u001a\u0040\u0004\uffff\u0001\u0040\u0001\uffff"+
            "\u001a\u0040\u0386\uffff\u0001\u0040\u000e\uffff\u0040\u0040\u0001\uffff"+
            "\u0001\u0040"
    };
    
    /// <summary>
    /// Unpacked once into static arrays shared by all instances.
    /// </summary>
    static readonly short[] DFA53_eot = DFA.UnpackEncodedString(DFA53_eotS);
    static readonly short[] DFA53_eof = DFA.UnpackEncodedString(DFA53_eofS);
    static readonly char[] DFA53_min = DFA.UnpackEncodedStringToUnsignedChars(DFA53_minS);
    static readonly char[] DFA53_max = DFA.UnpackEncodedStringToUnsignedChars(DFA53_maxS);
    static readonly short[] DFA53_accept = DFA.UnpackEncodedString(DFA53_acceptS);
    static readonly short[] DFA53_special = DFA.UnpackEncodedString(DFA53_specialS);
    static readonly short[][] DFA53_transition = System.Array.ConvertAll(DFA53_transitionS, DFA.UnpackEncodedString);
    
    /// <summary>
    /// Unlike DFA1 and DFA44, this class receives a special-state handler, passed on to the base
    /// DFA constructor.
    /// </summary>
    protected class DFA53 : DFA
    {
        /// <summary>
        /// The handler is the instance method DFA53_SpecialStateTransition, so each DFA53 is tied
        /// to the lexer that created it.
        /// </summary>
        public DFA53(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
            : base(specialStateTransition)
        {
            this.recognizer = recognizer;
            this.decisionNumber = 53;
            this.eot = DFA53_eot;
            this.eof = DFA53_eof;
            this.min = DFA53_min;
            this.max = DFA53_max;
            this.accept = DFA53_accept;
            this.special = DFA53_special;
            this.transition = DFA53_transition;
        }
    
        /// <summary>
        /// Lists the 56 token rules in the order of mTokens' case numbers; the special-state
        /// handler puts this text into its NoViableAltException.
        /// </summary>
        override public string Description {
    		get { return "1:1: Tokens : ( T__119 | T__120 | T__121 | T__122 | T__123 | T__124 | T__125 | T__126 | PLUSMINUSOPERATOR | BINARYONLYOPERATOR | EQUALITY | KEYDICT | KEYAND | KEYOR | KEYNOT | KEYTRUE | KEYFALSE | KEYUNDEFINED | KEYNEW | KEY_IF | KEYGOTO | KEYRETURN | KEYCONTINUE | KEYBREAK | KEYRAISE | KEYIF | KEYTHEN | KEYELSIF | KEYENDIF | KEYELSE | KEYFOR | KEYEACH | KEYIN | KEYTO | KEYWHILE | KEYDO | KEYENDDO | KEYTRY | KEYEXCEPT | KEYENDTRY | KEYEXECUTE | KEYVAR | KEYENDFUNCTION | KEYENDPROCEDURE | OPENSLASH | SLASH | BACKSLASH | LABEL | ID | INT | FLOAT | COMMENT | WS | STRING | ENDOPERATOR | OTHERSYMBOL );"; }
    	}
    
    }
    
    /// <summary>
    /// Called by dfa53 for a flagged state, with s as that state's special index; only index 0 is
    /// handled.
    /// </summary>
    protected internal int DFA53_SpecialStateTransition(DFA dfa, int s, IIntStream _input)
    {
    	// input is the stream the DFA passes in, and it takes precedence over the lexer's own
    	// field inside this method.
    	IIntStream input = _input;
    	int _s = s;
        switch ( s )
        {
               	case 0 : 
                   	// Reads the next code point. Any value from 0 to 0xFFFF moves to state 119;
                   	// anything else, including -1 at end of input, moves to state 51. Either way s
                   	// is non-negative, so case 0 always returns.
                   	int LA53_0 = input.LA(1);
                   	 
                   	s = -1;
                   	if ( ((LA53_0 >= '\u0000' && LA53_0 <= '\uFFFF')) ) { s = 119; }

                   	else { s = 51; }

                   	if ( s >= 0 ) return s;
                   	break;
        }
        // Reached only for a special index other than 0. It reports through dfa.Error and then
        // throws, carrying _s, the index originally passed in, because s may have been reassigned.
        NoViableAltException nvae =
            new NoViableAltException(dfa.Description, 53, _s, input);
        dfa.Error(nvae);
        throw nvae;
    }
    #endregion 
    
}
}
