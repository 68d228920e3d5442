/*
 * A recursive-descent parser built on the ANTLR 3 runtime reads a token stream and returns syntax
 * objects such as OperatorConstruction, Assigning, Goto, Return and expression nodes. construction
 * chooses between a statement, a begin/end block and a variable definition by the first token,
 * then descends through operatorConstruction, simpleOperator, labels, assignment, expression and
 * simpleExpression. All rules share the recognizer state. Its backtracking depth decides whether a
 * failure throws or only sets state.failed, and whether result objects are built at all. Each rule
 * memoizes its outcome at its start index while speculating. The constructor must create the
 * prediction DFAs and the memo table before any rule runs.
 */
namespace  L9Analysis 
{
using System;
using System.Collections.Generic;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


public partial class L9Parser : Parser 
{
    /// <summary>
    /// Token type codes that must match the types carried by the input tokens; rules compare
    /// input.LA(n) against them. Several tests rely on numeric order: KEYCONTINUE..KEYRETURN is the
    /// range 10..12, and unknownConstruction accepts BRACKETS..KEY_IF (4..6) plus KEYGOTO..T__126
    /// (8..126), so renumbering any value silently changes which tokens those ranges accept.
    /// </summary>
    public const int EXPONENT = 100;
    public const int D_ = 75;
    public const int Hard_ = 116;
    public const int KEYGOTO = 8;
    public const int KEYDICT = 21;
    public const int LETTER = 99;
    public const int KEYENDFUNCTION = 46;
    public const int OCTAL_ESC = 105;
    public const int U_ = 98;
    public const int KEYBREAK = 11;
    /// <summary>
    /// EOF is -1, the value LA returns past the end of input; labels accepts it as a token that may
    /// follow the last label, and unknownConstruction stops on it because it lies below both
    /// accepted ranges.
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
    public const int F_ = 97;
    public const int A = 57;
    public const int B = 81;
    public const int C = 51;
    public const int L = 69;
    public const int M = 108;
    public const int N = 58;
    public const int O = 60;
    public const int H = 87;
    public const int I = 50;
    public const int Soft_ = 72;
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
    /// <summary>
    /// KEY_IF (6) is the guard keyword looked for after a simple operator in operatorConstruction;
    /// it is a different token from KEYIF (33), which construction routes to the block alternative.
    /// </summary>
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
    /// <summary>
    /// BRACKETS (4) is the lowest type any range test here uses, as the lower bound of
    /// unknownConstruction's first range.
    /// </summary>
    public const int BRACKETS = 4;
    public const int ESC_SEQ = 106;
    public const int SLASH = 26;
    public const int KEYTRY = 30;
    public const int KEYAND = 27;
    public const int KEYCONTINUE = 10;
    public const int A_ = 67;
    public const int KEYTRUE = 18;
    public const int KEYELSIF = 36;
    public const int I_ = 59;
    public const int KEYFOR = 41;
    public const int KEYEACH = 42;
    public const int EXPRESSION = 5;
    public const int P_ = 73;
    public const int Ii_ = 78;
    public const int KEYNOT = 24;
    public const int Yu_ = 84;
    public const int KEYDO = 40;
    public const int B_ = 111;
    public const int KEYRAISE = 86;
    public const int KEYENDTRY = 32;
    public const int UNICODE_ESC = 104;
    public const int HEX_DIGIT = 103;
    public const int KEYTO = 44;
    public const int PLUSMINUSOPERATOR = 23;
    public const int Ea_ = 117;
    public const int S_ = 53;
    public const int KEYNEW = 14;
    public const int Z_ = 80;
    public const int LABEL = 9;
    public const int C_ = 89;
    public const int K_ = 83;
    public const int Yo_ = 112;
    public const int OTHERSYMBOL = 118;
    public const int KEYUNDEFINED = 20;
    public const int Ch_ = 85;
    /// <summary>
    /// ENDOPERATOR (7) terminates every operatorConstruction and is the one defined type that
    /// unknownConstruction refuses to consume.
    /// </summary>
    public const int ENDOPERATOR = 7;
    public const int R_ = 74;
    public const int STRING = 17;
    public const int KEYFALSE = 19;



        /// <summary>
        /// Chains to the two-argument constructor with a fresh RecognizerSharedState, so no
        /// backtracking depth, follow stack or memo carries over from another recognizer.
        /// </summary>
        public L9Parser(ITokenStream input)
    	: this(input, new RecognizerSharedState()) {
    }

    /// <summary>
    /// Uses the given shared state, but its ruleMemo is replaced below, so any memo entries the
    /// passed state already held are discarded.
    /// </summary>
    public L9Parser(ITokenStream input, RecognizerSharedState state)
    	: base(input, state) {
        // Must run before any rule: simpleOperator and expression call dfa6.Predict and
        // dfa8.Predict, and those fields stay null until this call.
        InitializeCyclicDFAs();
		// One memo dictionary slot per rule index, giving a length of 102; AlreadyParsedRule and
		// Memoize index it with the rule numbers used below (1 to 8), so any rule number must stay
		// below that length.
		this.state.ruleMemo = new System.Collections.Generic.IDictionary<int, int>[101+1];
		 

    }
    
    
    
    /// <summary>
    /// Exposes the static tokenNames array, which the runtime uses to render token types in error
    /// messages.
    /// </summary>
    public override string[] TokenNames {
		get { return L9Parser.tokenNames; }
    }

    public override string GrammarFileName {
		get { return "D:\\tmp\\L9.g";} 
    }

    /// <summary>
    /// Replaces the base class's single-token insertion or deletion recovery with an immediate
    /// MismatchedTokenException, so a Match on the wrong token aborts the current rule into its
    /// catch block, where ReportError and Recover run and the rule returns whatever value it holds,
    /// normally null.
    /// </summary>
    protected override object RecoverFromMismatchedToken(IIntStream input, int ttype, BitSet follow)
    {
        throw new MismatchedTokenException(ttype, input);
    }

    /// <summary>
    /// Rethrows the original exception instead of recovering, so a mismatched set aborts the rule
    /// the same way a mismatched token does.
    /// </summary>
    public override object RecoverFromMismatchedSet(IIntStream input, RecognitionException e, BitSet follow)
    {
        throw e;
    }

    
    // $ANTLR start "construction"
    // D:\\tmp\\L9.g:10:1: construction returns [IL9Construction value] : ( operatorConstruction |blockConstruction |variablesDefinitionConstruction );
    public IL9Construction construction() // throws RecognitionException [1]
    {   
        // Stays null unless backtracking is zero and the chosen alternative returns a result;
        // callers therefore receive null after a speculative pass, a failure, or error recovery.
        IL9Construction value = null;

        // Position recorded before anything is consumed; the finally block passes it to Memoize so
        // this rule's outcome is keyed by where it started.
        int construction_StartIndex = input.Index;

        OperatorConstruction operatorConstruction1 = null;

        IBeginEndConstruction blockConstruction2 = null;

        L9VariablesDefinition variablesDefinitionConstruction3 = null;



        try 
    	{
    	    // While speculating, a position already tried for rule 1 is answered from the memo:
    	    // AlreadyParsedRule skips the input past a prior success or sets state.failed for a
    	    // prior failure, and value is returned as null in both cases.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 1) ) 
    	    {
    	    	return value; 
    	    }
            // D:\\tmp\\L9.g:11:5: ( operatorConstruction |blockConstruction |variablesDefinitionConstruction )
            int alt1 = 3;
            // One token of lookahead suffices because the three alternatives start with disjoint
            // token sets. For example ID (22) selects alternative 1, KEYWHILE (39) alternative 2
            // and KEYVAR (48) alternative 3; any other token, including EOF or KEYRAISE, falls to
            // the default branch.
            switch ( input.LA(1) ) 
            {
            case ENDOPERATOR:
            case KEYGOTO:
            case LABEL:
            case KEYCONTINUE:
            case KEYBREAK:
            case KEYRETURN:
            case ID:
            	{
                alt1 = 1;
                }
                break;
            case BACKSLASH:
            case KEYTRY:
            case KEYEXCEPT:
            case KEYENDTRY:
            case KEYIF:
            case KEYELSIF:
            case KEYELSE:
            case KEYENDIF:
            case KEYWHILE:
            case KEYFOR:
            case KEYENDDO:
            	{
                alt1 = 2;
                }
                break;
            case KEYVAR:
            	{
                alt1 = 3;
                }
                break;
            	default:
            	    // While backtracking, failure is signalled through state.failed rather than an
            	    // exception, so the enclosing speculative attempt can try another path; only a
            	    // non-speculative parse throws NoViableAltException.
            	    if ( state.backtracking > 0 ) {state.failed = true; return value;}
            	    NoViableAltException nvae_d1s0 =
            	        new NoViableAltException("", 1, 0, input);

            	    throw nvae_d1s0;
            }

            switch (alt1) 
            {
                case 1 :
                    // D:\\tmp\\L9.g:11:7: operatorConstruction
                    {
                    	// PushFollow records the follow set that error recovery uses; each push is
                    	// paired with state._fsp-- right after the subrule returns, and the pop
                    	// comes before the failed test so the stack stays balanced when
                    	// speculation fails.
                    	PushFollow(FOLLOW_operatorConstruction_in_construction102);
                    	operatorConstruction1 = operatorConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	// Result objects are assigned only outside speculation, so backtracking
                    	// passes build no syntax objects.
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = operatorConstruction1;
                       	}
                    }
                    break;
                case 2 :
                    // D:\\tmp\\L9.g:12:7: blockConstruction
                    {
                    	PushFollow(FOLLOW_beginEndConstruction_in_construction109);
                    	// The alternative labelled blockConstruction is parsed by
                    	// beginEndConstruction, which returns an IBeginEndConstruction.
                    	blockConstruction2 = beginEndConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = blockConstruction2;
                       	}
                    }
                    break;
                case 3 :
                    // D:\\tmp\\L9.g:13:7: variablesDefinitionConstruction
                    {
                    	PushFollow(FOLLOW_variablesDefinitionConstruction_in_construction116);
                    	variablesDefinitionConstruction3 = variablesDefinitionConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = variablesDefinitionConstruction3;
                       	}
                    }
                    break;
            
            }
        }
        catch (RecognitionException re) 
    	{
            // Outside backtracking the error is reported and Recover skips tokens toward a point
            // where parsing can resume; the method then returns its current value, null when the
            // failure came before assignment.
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            // Memoize sits in finally so the outcome of rule 1 at construction_StartIndex is
            // stored whether the attempt succeeded, failed or threw, but only while speculating.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 1, construction_StartIndex); 
            }
        }
        return value;
    }

    // $ANTLR start "operatorConstruction"
    // D:\\tmp\\L9.g:19:1: operatorConstruction returns [OperatorConstruction value] : ( labels )? ( simpleOperator ( KEY_IF expression )? )? ENDOPERATOR ;
    public OperatorConstruction operatorConstruction() // throws RecognitionException [1]
    {   
        // Remains null during speculation or when the condition after ENDOPERATOR finds nothing to
        // build.
        OperatorConstruction value = null;

        int operatorConstruction_StartIndex = input.Index;

        IToken ENDOPERATOR4 = null;
        IToken KEY_IF5 = null;
        List<Label> labels6 = null;

        IOperator simpleOperator7 = null;

        IExpression expression8 = null;


        try 
    	{
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 2) ) 
    	    {
    	    	return value; 
    	    }
            // D:\\tmp\\L9.g:20:5: ( ( labels )? ( simpleOperator ( KEY_IF expression )? )? ENDOPERATOR )
            // D:\\tmp\\L9.g:20:7: ( labels )? ( simpleOperator ( KEY_IF expression )? )? ENDOPERATOR
            {
            	// D:\\tmp\\L9.g:20:7: ( labels )?
            	int alt2 = 2;
            	// labels is entered only when the next token is LABEL; labels itself then requires
            	// the T__119 separator after it.
            	int LA2_0 = input.LA(1);

            	if ( (LA2_0 == LABEL) )
            	{
            	    alt2 = 1;
            	}
            	switch (alt2) 
            	{
            	    case 1 :
            	        // D:\\tmp\\L9.g:20:8: labels
            	        {
            	        	PushFollow(FOLLOW_labels_in_operatorConstruction138);
            	        	labels6 = labels();
            	        	state._fsp--;
            	        	if (state.failed) return value;
            	        }
            	        break;
            	
            	}

            	// D:\\tmp\\L9.g:20:16: ( simpleOperator ( KEY_IF expression )? )?
            	int alt4 = 2;
            	int LA4_0 = input.LA(1);

            	// A simple operator may start with KEYGOTO, KEYCONTINUE, KEYBREAK, KEYRETURN or
            	// ID, the middle three covered by the range 10..12. Any other token skips the
            	// operator, so labels followed directly by ENDOPERATOR, or ENDOPERATOR alone, is
            	// still a valid statement.
            	if ( (LA4_0 == KEYGOTO || (LA4_0 >= KEYCONTINUE && LA4_0 <= KEYRETURN) || LA4_0 == ID) )
            	{
            	    alt4 = 1;
            	}
            	switch (alt4) 
            	{
            	    case 1 :
            	        // D:\\tmp\\L9.g:20:17: simpleOperator ( KEY_IF expression )?
            	        {
            	        	PushFollow(FOLLOW_simpleOperator_in_operatorConstruction143);
            	        	simpleOperator7 = simpleOperator();
            	        	state._fsp--;
            	        	if (state.failed) return value;
            	        	// D:\\tmp\\L9.g:20:32: ( KEY_IF expression )?
            	        	int alt3 = 2;
            	        	int LA3_0 = input.LA(1);

            	        	// The guard is looked for only after a simple operator, so a statement
            	        	// consisting of labels alone cannot carry a KEY_IF guard.
            	        	if ( (LA3_0 == KEY_IF) )
            	        	{
            	        	    alt3 = 1;
            	        	}
            	        	switch (alt3) 
            	        	{
            	        	    case 1 :
            	        	        // D:\\tmp\\L9.g:20:33: KEY_IF expression
            	        	        {
            	        	        	// When no guard is present KEY_IF5 and expression8 stay
            	        	        	// null and are passed to OperatorConstruction as null.
            	        	        	KEY_IF5=(IToken)Match(input,KEY_IF,FOLLOW_KEY_IF_in_operatorConstruction146); if (state.failed) return value;
            	        	        	PushFollow(FOLLOW_expression_in_operatorConstruction148);
            	        	        	expression8 = expression();
            	        	        	state._fsp--;
            	        	        	if (state.failed) return value;
            	        	        }
            	        	        break;
            	        	
            	        	}


            	        }
            	        break;
            	
            	}

            	// Every statement must end with ENDOPERATOR; a missing one throws into the catch
            	// block through the overridden recovery, or sets state.failed while backtracking.
            	ENDOPERATOR4=(IToken)Match(input,ENDOPERATOR,FOLLOW_ENDOPERATOR_in_operatorConstruction154); if (state.failed) return value;
            	if ( state.backtracking == 0 )
            	{
            	   	// Because && binds tighter than ||, this reads labels6 != null ||
            	   	// simpleOperator7 != null || (ENDOPERATOR4 != null && ENDOPERATOR4.TokenIndex
            	   	// >= 0). A bare ENDOPERATOR taken from the input, with index 0 or above, still
            	   	// yields a construction with no labels and no operator.
            	   	if(labels6 != null || simpleOperator7 != null || ENDOPERATOR4 != null 
            	   		&& ENDOPERATOR4.TokenIndex >= 0){
            	   			value = new OperatorConstruction(labels6, simpleOperator7, KEY_IF5, expression8, ENDOPERATOR4); 
            	   		}
            	   	}

            }
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 2, operatorConstruction_StartIndex); 
            }
        }
        return value;
    }

    // $ANTLR start "unknownConstruction"
    // unknownConstruction : ( ~ENDOPERATOR )* ;
    public void unknownConstruction() // throws RecognitionException [1]
    {   
        // unknownConstruction builds nothing; it only advances the input and memoizes under rule
        // index 3.
        int unknownConstruction_StartIndex = input.Index;

        try 
    	{
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 3) ) 
    	    {
    	    	return; 
    	    }
            {
            	// Consumes tokens one at a time until the next token is ENDOPERATOR or the input
            	// ends, leaving that token unconsumed; consuming zero tokens is a valid outcome.
            	while (true) 
            	{
            	    int alt5 = 2;
            	    int LA5_0 = input.LA(1);

            	    // The accepted types are 4..6 and 8..126, which is every defined type except
            	    // ENDOPERATOR (7), while EOF (-1) fails both ranges. For example, ID EQUALITY
            	    // INT ENDOPERATOR consumes three tokens and stops in front of ENDOPERATOR.
            	    if ( ((LA5_0 >= BRACKETS && LA5_0 <= KEY_IF) || (LA5_0 >= KEYGOTO && LA5_0 <= T__126)) )
            	    {
            	        alt5 = 1;
            	    }

            	    if (alt5 != 1) break;

            	    if ( (input.LA(1) < BRACKETS || input.LA(1) > KEY_IF) && (input.LA(1) < KEYGOTO || input.LA(1) > T__126) ) 
            	    {
            	        if ( state.backtracking > 0 ) {state.failed = true; return ;}
            	        MismatchedSetException mse = new MismatchedSetException(null,input);
            	        throw mse;
            	    }

            	    input.Consume();
            	    // After each consumed token errorRecovery and failed are cleared, the same as
            	    // after a successful Match.
            	    state.errorRecovery = false;state.failed = false;
            	}

            }
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 3, unknownConstruction_StartIndex); 
            }
        }
        return ;
    }

    // $ANTLR start "simpleOperator"
    // D:\\tmp\\L9.g:43:1: simpleOperator returns [IOperator value] : ( assignment |memberAccess |k= KEYGOTO LABEL |k= KEYCONTINUE |k= KEYBREAK |k= KEYRETURN e= expression |k= KEYRETURN );
    public IOperator simpleOperator() // throws RecognitionException [1]
    {   
        IOperator value = null;

        int simpleOperator_StartIndex = input.Index;

        IToken k = null;
        IToken LABEL9 = null;
        // e is set only by the KEYRETURN-with-expression alternative; every alternative reuses k
        // for its keyword token.
        IExpression e = null;

        Assigning assignment12 = null;

        TypeMemberAccess memberAccess13 = null;


        try 
    	{
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 4) ) 
    	    {
    	    	return value; 
    	    }
            // D:\\tmp\\L9.g:44:5: ( assignment |memberAccess |k= KEYGOTO LABEL |k= KEYCONTINUE |k= KEYBREAK |k= KEYRETURN e= expression |k= KEYRETURN )
            int alt6 = 7;
            // Assignment and memberAccess both begin with a member access, and the two KEYRETURN
            // forms differ only in whether an expression follows, so one token cannot separate the
            // seven alternatives; dfa6.Predict returns the alternative number that the switch
            // dispatches on.
            alt6 = dfa6.Predict(input);
            switch (alt6) 
            {
                case 1 :
                    // D:\\tmp\\L9.g:44:7: assignment
                    {
                    	PushFollow(FOLLOW_assignment_in_simpleOperator196);
                    	assignment12 = assignment();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = assignment12;
                       	}
                    }
                    break;
                case 2 :
                    // D:\\tmp\\L9.g:45:7: memberAccess
                    {
                    	PushFollow(FOLLOW_memberAccess_in_simpleOperator203);
                    	memberAccess13 = memberAccess();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = memberAccess13;
                       	}
                    }
                    break;
                case 3 :
                    // D:\\tmp\\L9.g:46:7: k= KEYGOTO LABEL
                    {
                    	// A goto must name its target: KEYGOTO followed by exactly one LABEL
                    	// token, and both tokens are handed to Goto.
                    	k=(IToken)Match(input,KEYGOTO,FOLLOW_KEYGOTO_in_simpleOperator210); if (state.failed) return value;
                    	LABEL9=(IToken)Match(input,LABEL,FOLLOW_LABEL_in_simpleOperator212); if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = new Goto(k, LABEL9);
                       	}
                    }
                    break;
                case 4 :
                    // D:\\tmp\\L9.g:47:7: k= KEYCONTINUE
                    {
                    	k=(IToken)Match(input,KEYCONTINUE,FOLLOW_KEYCONTINUE_in_simpleOperator219); if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = new Continue(k);
                       	}
                    }
                    break;
                case 5 :
                    // D:\\tmp\\L9.g:48:7: k= KEYBREAK
                    {
                    	k=(IToken)Match(input,KEYBREAK,FOLLOW_KEYBREAK_in_simpleOperator226); if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = new Break(k);
                       	}
                    }
                    break;
                case 6 :
                    // D:\\tmp\\L9.g:49:7: k= KEYRETURN e= expression
                    {
                    	// This form stores the returned expression; case 7 builds Return from the
                    	// keyword alone.
                    	k=(IToken)Match(input,KEYRETURN,FOLLOW_KEYRETURN_in_simpleOperator233); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_simpleOperator237);
                    	e = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = new Return(k, e);
                       	}
                    }
                    break;
                case 7 :
                    // D:\\tmp\\L9.g:50:7: k= KEYRETURN
                    {
                    	k=(IToken)Match(input,KEYRETURN,FOLLOW_KEYRETURN_in_simpleOperator244); if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = new Return(k);
                       	}
                    }
                    break;
            
            }
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 4, simpleOperator_StartIndex); 
            }
        }
        return value;
    }

    // $ANTLR start "labels"
    // D:\\tmp\\L9.g:53:1: labels returns [List<Label> value] : (l= LABEL '.' l1= labels |l= LABEL '.' );
    public List<Label> labels() // throws RecognitionException [1]
    {   
        List<Label> value = null;

        // The labels rule memoizes under rule index 5; its recursion means nested calls each
        // record their own start index.
        int labels_StartIndex = input.Index;

        IToken l = null;
        IToken char_literal14 = null;
        List<Label> l1 = null;


        try 
    	{
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 5) ) 
    	    {
    	    	return value; 
    	    }
            // D:\\tmp\\L9.g:54:5: (l= LABEL '.' l1= labels |l= LABEL '.' )
            int alt7 = 2;
            // Three tokens of lookahead are used: LABEL, then T__119, then either another LABEL,
            // which recurses as alternative 1, or a token allowed after a label list (EOF,
            // ENDOPERATOR or the start of a simple operator), which ends the list as alternative
            // 2. Any other sequence raises a no-viable-alternative error whose state number (0, 1
            // or 2) tells which of the three tokens was wrong.
            int LA7_0 = input.LA(1);

            if ( (LA7_0 == LABEL) )
            {
                int LA7_1 = input.LA(2);

                if ( (LA7_1 == T__119) )
                {
                    switch ( input.LA(3) ) 
                    {
                    case LABEL:
                    	{
                        alt7 = 1;
                        }
                        break;
                    case EOF:
                    case ENDOPERATOR:
                    case KEYGOTO:
                    case KEYCONTINUE:
                    case KEYBREAK:
                    case KEYRETURN:
                    case ID:
                    	{
                        alt7 = 2;
                        }
                        break;
                    	default:
                    	    if ( state.backtracking > 0 ) {state.failed = true; return value;}
                    	    NoViableAltException nvae_d7s2 =
                    	        new NoViableAltException("", 7, 2, input);

                    	    throw nvae_d7s2;
                    }

                }
                else 
                {
                    if ( state.backtracking > 0 ) {state.failed = true; return value;}
                    NoViableAltException nvae_d7s1 =
                        new NoViableAltException("", 7, 1, input);

                    throw nvae_d7s1;
                }
            }
            else 
            {
                if ( state.backtracking > 0 ) {state.failed = true; return value;}
                NoViableAltException nvae_d7s0 =
                    new NoViableAltException("", 7, 0, input);

                throw nvae_d7s0;
            }
            switch (alt7) 
            {
                case 1 :
                    // D:\\tmp\\L9.g:54:7: l= LABEL '.' l1= labels
                    {
                    	l=(IToken)Match(input,LABEL,FOLLOW_LABEL_in_labels261); if (state.failed) return value;
                    	char_literal14=(IToken)Match(input,T__119,FOLLOW_119_in_labels265); if (state.failed) return value;
                    	PushFollow(FOLLOW_labels_in_labels269);
                    	l1 = labels();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	// The list is built back to front as the recursion unwinds. For LABEL
                       	  	// a, T__119, LABEL b, T__119, ID the inner call returns [b], and this
                       	  	// level copies it and inserts a at index 0, giving [a, b] in source
                       	  	// order. Each level copies the inner list, so n labels cost about n²/2
                       	  	// element moves.
                       	  	value = new List<Label>(l1); value.Insert(0,new Label(l, char_literal14));
                       	}
                    }
                    break;
                case 2 :
                    // D:\\tmp\\L9.g:55:7: l= LABEL '.'
                    {
                    	l=(IToken)Match(input,LABEL,FOLLOW_LABEL_in_labels276); if (state.failed) return value;
                    	char_literal14=(IToken)Match(input,T__119,FOLLOW_119_in_labels280); if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	// The last label in the chain becomes a one-element list pairing the
                       	  	// label token with its T__119 separator.
                       	  	value = new List<Label>() { new Label(l, char_literal14) };
                       	}
                    }
                    break;
            
            }
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 5, labels_StartIndex); 
            }
        }
        return value;
    }

    // $ANTLR start "assignment"
    // D:\\tmp\\L9.g:58:1: assignment returns [Assigning value] : m= memberAccess ke= EQUALITY e= expression ;
    public Assigning assignment() // throws RecognitionException [1]
    {   
        Assigning value = null;

        int assignment_StartIndex = input.Index;

        // ke is kept only to check that the EQUALITY token came from the input; it is not stored
        // in the result.
        IToken ke = null;
        TypeMemberAccess m = null;

        IExpression e = null;


        try 
    	{
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 6) ) 
    	    {
    	    	return value; 
    	    }
            // D:\\tmp\\L9.g:59:5: (m= memberAccess ke= EQUALITY e= expression )
            // D:\\tmp\\L9.g:59:8: m= memberAccess ke= EQUALITY e= expression
            {
            	// The left side is whatever memberAccess accepts, followed by EQUALITY and then a
            	// full expression.
            	PushFollow(FOLLOW_memberAccess_in_assignment295);
            	m = memberAccess();
            	state._fsp--;
            	if (state.failed) return value;
            	ke=(IToken)Match(input,EQUALITY,FOLLOW_EQUALITY_in_assignment297); if (state.failed) return value;
            	PushFollow(FOLLOW_expression_in_assignment299);
            	e = expression();
            	state._fsp--;
            	if (state.failed) return value;
            	if ( state.backtracking == 0 ) 
            	{
               	   // Assigning receives only the target and the expression; value stays null when
               	   // the EQUALITY token has a negative TokenIndex.
               	   if(ke != null && ke.TokenIndex >= 0){ value = new Assigning(m,e); }
               	}

            }
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 6, assignment_StartIndex); 
            }
        }
        return value;
    }

    // $ANTLR start "expression"
    // D:\\tmp\\L9.g:62:1: expression returns [IExpression value] : ( unaryOperator simpleExpression |e2= simpleExpression binaryOperator e3= expression | simpleExpression |k= '(' e4= expression k= ')' | newObject );
    public IExpression expression() // throws RecognitionException [1]
    {   
        IExpression value = null;

        int expression_StartIndex = input.Index;

        // k holds the T__120 token of the bracketed alternative; the matching T__121 token is kept
        // separately in char_literal15.
        IToken k = null;
        IToken char_literal15 = null;
        IExpression e2 = null;

        IExpression e3 = null;

        IExpression e4 = null;

        IToken unaryOperator16 = null;

        IExpression simpleExpression17 = null;

        IExpression simpleExpression18 = null;

        IToken binaryOperator19 = null;

        NewObject newObject21 = null;


        try 
    	{
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 7) ) 
    	    {
    	    	return value; 
    	    }
            // D:\\tmp\\L9.g:63:5: ( unaryOperator simpleExpression |e2= simpleExpression binaryOperator e3= expression | simpleExpression |k= '(' e4= expression k= ')' | newObject )
            int alt8 = 5;
            // Alternatives 2 and 3 both start with simpleExpression, so their first token cannot
            // separate them; dfa8.Predict returns which of the five cases to run.
            alt8 = dfa8.Predict(input);
            switch (alt8) 
            {
                case 1 :
                    // D:\\tmp\\L9.g:63:7: unaryOperator simpleExpression
                    {
                    	PushFollow(FOLLOW_unaryOperator_in_expression316);
                    	unaryOperator16 = unaryOperator();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	PushFollow(FOLLOW_simpleExpression_in_expression318);
                    	simpleExpression17 = simpleExpression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	// The unary operator wraps a single simpleExpression, not a following
                       	  	// binary chain, and its token is stored in the node.
                       	  	value = new UnaryOperatorExpression(simpleExpression17, unaryOperator16);
                       	}
                    }
                    break;
                case 2 :
                    // D:\\tmp\\L9.g:64:7: e2= simpleExpression binaryOperator e3= expression
                    {
                    	PushFollow(FOLLOW_simpleExpression_in_expression327);
                    	e2 = simpleExpression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	PushFollow(FOLLOW_binaryOperator_in_expression329);
                    	binaryOperator19 = binaryOperator();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	// The right operand is a full expression, so chains nest to the right with
                    	// no operator precedence: a op1 b op2 c becomes
                    	// BinaryOperatorExpression(a, BinaryOperatorExpression(b, c, op2), op1).
                    	// Because the left operand is a simpleExpression, a bracketed term, a
                    	// unary term or a newObject can appear only on the right of a binary
                    	// operator.
                    	PushFollow(FOLLOW_expression_in_expression333);
                    	e3 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = new BinaryOperatorExpression(e2, e3, binaryOperator19);
                       	}
                    }
                    break;
                case 3 :
                    // D:\\tmp\\L9.g:65:7: simpleExpression
                    {
                    	PushFollow(FOLLOW_simpleExpression_in_expression342);
                    	simpleExpression18 = simpleExpression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = simpleExpression18;
                       	}
                    }
                    break;
                case 4 :
                    // D:\\tmp\\L9.g:66:7: k= '(' e4= expression k= ')'
                    {
                    	// T__120 opens and T__121 closes the bracketed form, and both tokens are
                    	// kept in ExpressionInBrackets together with the inner expression.
                    	k=(IToken)Match(input,T__120,FOLLOW_120_in_expression353); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_expression357);
                    	e4 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	char_literal15=(IToken)Match(input,T__121,FOLLOW_121_in_expression361); if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = new ExpressionInBrackets(e4, k, char_literal15);
                       	}
                    }
                    break;
                case 5 :
                    // D:\\tmp\\L9.g:67:7: newObject
                    {
                    	PushFollow(FOLLOW_newObject_in_expression370);
                    	newObject21 = newObject();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = newObject21;
                       	}
                    }
                    break;
            
            }
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, 7, expression_StartIndex); 
            }
        }
        return value;
    }

    // $ANTLR start "simpleExpression"
    // D:\\tmp\\L9.g:71:1: simpleExpression returns [IExpression value] : ( conditionExpression |constant |dictionaryConstant |memberAccess );
    public IExpression simpleExpression() // throws RecognitionException [1]
    {   
        IExpression value = null;

        int simpleExpression_StartIndex = input.Index;

        // Only one of these four locals is set per call, depending on which case the lookahead
        // switch selects.
        ConditionExpression conditionExpression22 = null;

        Constant constant23 = null;

        DictionaryConstant dictionaryConstant24 = null;

        TypeMemberAccess memberAccess25 = null;


        try 
    	{
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, 8) ) 
    	    {
    	    	return value; 
    	    }
            // D:\\tmp\\L9.g:72:5: ( conditionExpression |constant |dictionaryConstant |memberAccess )
            int alt9 = 4;
            // A single token decides: T__123 starts a conditionExpression; INT, FLOAT, STRING,
            // KEYTRUE, KEYFALSE and KEYUNDEFINED start a constant; KEYDICT starts a
            // dictionaryConstant; ID starts a memberAccess. T__120 and any other token reach the
            // default branch, so bracketed terms are reached only through expression.
            switch ( input.LA(1) ) 
            {
            case T__123:
            	{
                alt9 = 1;
                }
                break;
            case INT:
            case FLOAT:
            case STRING:
            case KEYTRUE:
            case KEYFALSE:
            case KEYUNDEFINED:
            	{
                alt9 = 2;
                }
                break;
            case KEYDICT:
            	{
                alt9 = 3;
                }
                break;
            case ID:
            	{
                alt9 = 4;
                }
                break;
            	default:
            	    // Same convention as the other rules: a speculative failure sets state.failed
            	    // and returns null, and only a real parse throws.
            	    if ( state.backtracking > 0 ) {state.failed = true; return value;}
            	    NoViableAltException nvae_d9s0 =
            	        new NoViableAltException("", 9, 0, input);

            	    throw nvae_d9s0;
            }

            switch (alt9) 
            {
                case 1 :
                    // D:\\tmp\\L9.g:72:7: conditionExpression
                    {
                    	PushFollow(FOLLOW_conditionExpression_in_simpleExpression386);
                    	conditionExpression22 = conditionExpression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = conditionExpression22;
                       	}
                    }
                    break;
                case 2 :
                    // D:\\tmp\\L9.g:73:7: constant
                    {
                    	PushFollow(FOLLOW_constant_in_simpleExpression393);
                    	constant23 = constant();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = constant23;
                       	}
                    }
                    break;
                case 3 :
                    // D:\\tmp\\L9.g:74:7: dictionaryConstant
                    {
                    	PushFollow(FOLLOW_dictionaryConstant_in_simpleExpression400);
                    	dictionaryConstant24 = dictionaryConstant();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = dictionaryConstant24;
                       	}
                    }
                    break;
                case 4 :
                    // D:\\tmp\\L9.g:75:7: memberAccess
                    {
                    	PushFollow(FOLLOW_memberAccess_in_simpleExpression407);
                    	memberAccess25 = memberAccess();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 ) 
                    	{
                       	  	value = memberAccess25;
                       	}
                    }
                    break;
            
            }
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	// The outcome is recorded under rule index 8 at simpleExpression_StartIndex, so a
            	// later speculative attempt at the same position by expression's alternatives
            	// reuses it instead of reparsing.
            	Memoize(input, 8, simpleExpression_StartIndex); 
            }
        }
        return value;
    }


	#region DFA
	/// <summary>
	/// Prediction objects for decisions that fixed lookahead does not settle; dfa6 serves
	/// simpleOperator and dfa8 serves expression. All four are null until InitializeCyclicDFAs
	/// runs.
	/// </summary>
	protected DFA6 dfa6;
	protected DFA8 dfa8;
	protected DFA11 dfa11;
	protected DFA19 dfa19;

    /// <summary>
    /// Called once from the constructor, before any rule can reach a Predict call.
    /// </summary>
    private void InitializeCyclicDFAs()
    {
    	// Each DFA receives this parser together with its special-state callback, which the
    	// runtime invokes for states whose transition the tables alone cannot decide.
    	this.dfa6 = new DFA6(this, DFA6_SpecialStateTransition);
    	this.dfa8 = new DFA8(this, DFA8_SpecialStateTransition);
    	this.dfa11 = new DFA11(this, DFA11_SpecialStateTransition);
    	this.dfa19 = new DFA19(this, DFA19_SpecialStateTransition);
    }

    /// <summary>
    /// Table strings for decision 6, one constant per table kind named by the suffix; the groups
    /// for decisions 8, 11 and 19 below follow the same layout and belong with the matching DFA
    /// field.
    /// </summary>
    private const string DFA6_eotS =
        "\xa\uffff";
    private const string DFA6_eofS =
        "\xa\uffff";
    private const string DFA6_minS =
        "";
    private const string DFA6_maxS =
        "";
    private const string DFA6_acceptS =
        "";
    private const string DFA6_specialS =
        "";

    private const string DFA8_eotS =
        "\xa\uffff";
    private const string DFA8_eofS =
        "\xa\uffff";
    private const string DFA8_minS =
        "";
    private const string DFA8_maxS =
        "";
    private const string DFA8_acceptS =
        "";
    private const string DFA8_specialS =
        "";

    private const string DFA11_eotS =
        "\xa\uffff";
    private const string DFA11_eofS =
        "\xa\uffff";
    private const string DFA11_minS =
        "";
    private const string DFA11_maxS =
        "";
    private const string DFA11_acceptS =
        "";
    private const string DFA11_specialS =
        "";

    private const string DFA19_eotS =
        "\xd\uffff";
    private const string DFA19_eofS =
        "\xd\uffff";
    private const string DFA19_minS =
        "";
    private const string DFA19_maxS =
        "";
    private const string DFA19_acceptS =
        "";
    private const string DFA19_specialS =
        "";
	#endregion
	
}
}
