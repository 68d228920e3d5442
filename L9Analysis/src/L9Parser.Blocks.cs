/*
 * Recognizes the statements that open, continue or close a block (try/except/endtry markers,
 * if/elsif/else/endif headers, while and for-each loop headers) as well as member-access chains,
 * and turns each into a syntax-tree object. Each method is one recursive-descent rule of an ANTLR
 * 3 backtracking parser. It picks an alternative from lookahead tokens, a syntactic predicate or a
 * DFA, matches tokens and sub-rules, and builds its result only when not backtracking.
 * beginEndConstruction reads the first token and hands off to the other block rules, including
 * forConstruction and endCycleConstruction. All rules share the token stream, the follow stack and
 * the backtracking and memoization state, so the PushFollow/_fsp-- pairs and the finally-block
 * Memoize calls must stay balanced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;

namespace  L9Analysis 
{
public partial class L9Parser : Parser
{
    // $ANTLR start "memberAccess"
    // L9.g:267:1: memberAccess returns [TypeMemberAccess value] : ( methodCall memberAccessList | ID memberAccessList | methodCall | ID );
    public TypeMemberAccess memberAccess() 
    {   
        // Stays null whenever no alternative completes: on a failed speculative parse, or after an
        // error was reported and recovered from. Callers must therefore accept a null result.
        TypeMemberAccess value = null;

        // The start position is recorded so that the finally block can memoize this attempt at the
        // index where it began, not where it stopped.
        int memberAccess_StartIndex = input.Index;
        IToken ID336 = null;
        IToken ID338 = null;
        MethodCallComponent methodCall335 = null;

        List<IMemberAccessComponent> memberAccessList337 = null;

        List<IMemberAccessComponent> memberAccessList339 = null;

        MethodCallComponent methodCall340 = null;


        try 
    	{
    	    // While backtracking, a rule already tried at this input index is not parsed again.
    	    // AlreadyParsedRule skips the input past the remembered result or marks failure, and
    	    // the rule returns at once. KEYUNDEFINED serves here as this rule's memoization key
    	    // and must match the key passed to Memoize below.
    	    if (state.backtracking > 0 && AlreadyParsedRule(input, KEYUNDEFINED)) 
    	    {
    	    	return value; 
    	    }
            // L9.g:268:2: ( methodCall memberAccessList | ID memberAccessList | methodCall | ID )
            int alt41 = 4;
            // Only the first token is checked before the predicates run. Every alternative has to
            // begin with an ID, so any other token cannot start a member access.
            int LA41_0 = input.LA(1);

            if ( (LA41_0 == ID) )
            {
                int LA41_1 = input.LA(2);

                // The alternatives are tried speculatively from longest to shortest: call plus
                // chain, then ID plus chain, then a lone call. This order makes a chain like "a.b"
                // or "f(x).y" win over its shorter prefix. Each synpred rewinds the input after
                // testing.
                if ( (synpred43_L9()) )
                {
                    alt41 = 1;
                }
                else if ( (synpred44_L9()) )
                {
                    alt41 = 2;
                }
                else if ( (synpred45_L9()) )
                {
                    alt41 = 3;
                }
                else 
                {
                    // If none of the three trial parses succeeds, the bare ID form is chosen
                    // without a trial, because the single ID token was already seen.
                    alt41 = 4;
                }
            }
            else 
            {
                // Inside a speculative parse a mismatch is signalled through state.failed instead
                // of an exception, so that the enclosing predicate can simply try its next option.
                if ( state.backtracking > 0 ) {state.failed = true; return value;}
                NoViableAltException nvae_d41s0 =
                    new NoViableAltException("", FLOAT, 0, input);

                throw nvae_d41s0;
            }
            switch (alt41) 
            {
                case 1 :
                    // L9.g:270:2: methodCall memberAccessList
                    {
                    	// PushFollow records which tokens may follow the sub-rule, and this feeds
                    	// error recovery. The matching _fsp-- after the call pops it again.
                    	// Removing either one would unbalance the shared follow stack.
                    	PushFollow(FOLLOW_methodCall_in_memberAccess812);
                    	methodCall335 = methodCall();
                    	state._fsp--;
                    	// A sub-rule that failed while backtracking returns with state.failed set.
                    	// Each step must check this and stop, or later matches would run against
                    	// the wrong input position.
                    	if (state.failed) return value;
                    	PushFollow(FOLLOW_memberAccessList_in_memberAccess814);
                    	memberAccessList337 = memberAccessList();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	// Tree objects are built only on the real parse (backtracking == 0).
                    	// During predicates the rule is just recognized and nothing is allocated.
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The call component is the head of the chain, and the parsed list
                      	   // holds the accessors that follow it.
                      	   value = new TypeMemberAccess((IMemberAccessComponent) methodCall335, (IList<IMemberAccessComponent>) memberAccessList337); 
                    	}

                    }
                    break;
                case 2 :
                    // L9.g:272:4: ID memberAccessList
                    {
                    	// Match consumes the token and returns it, or sets state.failed while
                    	// backtracking. The returned token becomes the head of the chain in the
                    	// constructor below.
                    	ID336 = (IToken)Match(input,ID,FOLLOW_ID_in_memberAccess821); if (state.failed) return value;
                    	PushFollow(FOLLOW_memberAccessList_in_memberAccess823);
                    	memberAccessList339 = memberAccessList();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The same TypeMemberAccess is built, but its head is the raw
                      	   // identifier token rather than a call component.
                      	   value = new TypeMemberAccess(ID336, (IList<IMemberAccessComponent>) memberAccessList339); 
                    	}

                    }
                    break;
                case 3 :
                    // L9.g:274:4: methodCall
                    {
                    	PushFollow(FOLLOW_methodCall_in_memberAccess830);
                    	methodCall340 = methodCall();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // A chain of one element: just the method call, with no list of further
                      	   // accessors.
                      	   value = new TypeMemberAccess((IMemberAccessComponent) methodCall340); 
                    	}

                    }
                    break;
                case 4 :
                    // L9.g:276:4: ID
                    {
                    	ID338 = (IToken)Match(input,ID,FOLLOW_ID_in_memberAccess837); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // Simplest form: a single identifier with nothing after it.
                      	   value = new TypeMemberAccess(ID338); 
                    	}

                    }
                    break;

            }
        }
        catch (RecognitionException re) 
    	{
            // Outside backtracking, a syntax error is reported and Recover skips tokens until it
            // reaches one in the follow set. The method then returns whatever value holds, usually
            // null.
            ReportError(re);
            Recover(input,re);
    	}
        finally 
    	{
            // The outcome of every speculative attempt, whether it succeeded or failed, is stored
            // under the start index. A later predicate at the same position can then reuse it
            // instead of parsing again.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, KEYUNDEFINED, memberAccess_StartIndex); 
            }
        }
        return value;
    }
    // $ANTLR end "memberAccess"

    // $ANTLR start "beginEndConstruction"
    // L9.g:281:1: beginEndConstruction returns [IBeginEndConstruction value] : ( tryConstruction | ifConstruction | whileConstruction | foreachConstruction | forConstruction | endCycleConstruction | BACKSLASH );
    public IBeginEndConstruction beginEndConstruction() 
    {   
        // Receives the result of whichever block rule matched, typed as the common
        // IBeginEndConstruction interface.
        IBeginEndConstruction value = null;

        int beginEndConstruction_StartIndex = input.Index;
        IToken BACKSLASH347 = null;
        TryConstruction tryConstruction341 = null;

        IfConstruction ifConstruction342 = null;

        WhileConstruction whileConstruction343 = null;

        ForeachConstruction foreachConstruction344 = null;

        ForConstruction forConstruction345 = null;

        EndCycleConstruction endCycleConstruction346 = null;


        try 
    	{
    	    // The KEYDICT constant is this rule's memoization key. It is the same key that Memoize
    	    // uses in the finally block.
    	    if (state.backtracking > 0 && AlreadyParsedRule(input, KEYDICT)) 
    	    {
    	    	return value; 
    	    }
            // L9.g:282:2: ( tryConstruction | ifConstruction | whileConstruction | foreachConstruction | forConstruction | endCycleConstruction | BACKSLASH )
            int alt42 = 7;
            // One token of lookahead settles most choices: the keywords for each try, if and while
            // part each select their own rule.
            switch ( input.LA(1) ) 
            {
            // try, except and endtry all go to tryConstruction, which tells them apart by the same
            // token.
            case KEYTRY:
            case KEYEXCEPT:
            case KEYENDTRY:
                {
                    alt42 = 1;
                }
                break;
            // All four if-family keywords share ifConstruction, which then uses its own DFA to
            // choose among nine forms.
            case KEYIF:
            case KEYELSIF:
            case KEYELSE:
            case KEYENDIF:
                {
                    alt42 = 2;
                }
                break;
            case KEYWHILE:
                {
                    alt42 = 3;
                }
                break;
            // A for keyword is ambiguous, so a second token is checked. For example, "for each x
            // in ..." has KEYEACH second and goes to foreachConstruction, while "for i ..." has an
            // ID second and goes to forConstruction.
            case KEYFOR:
                {
                    int LA42_6 = input.LA(2);

                    if ( (LA42_6 == KEYEACH) )
                    {
                        alt42 = 4;
                    }
                    else if ( (LA42_6 == ID) )
                    {
                        alt42 = 5;
                    }
                    else 
                    {
                        // A for keyword followed by anything but "each" or an identifier cannot
                        // start any block here. It fails quietly when speculating and raises
                        // NoViableAltException otherwise.
                        if ( state.backtracking > 0 ) {state.failed = true; return value;}
                        NoViableAltException nvae_d42s6 =
                            new NoViableAltException("", STRING, 4, input);

                        throw nvae_d42s6;
                    }
                }
                break;
            // A token whose type is the literal 45 selects endCycleConstruction.
            case 45:
                {
                    alt42 = 6;
                }
                break;
            // A lone backslash is a block construction in its own right and needs no sub-rule.
            case BACKSLASH:
                {
                    alt42 = 7;
                }
                break;
            default:
                // Any other first token is not a block construction at all, so it fails or throws
                // in the same way as the for case.
                if ( state.backtracking > 0 ) {state.failed = true; return value;}
                NoViableAltException nvae_d42s0 =
                    new NoViableAltException("", STRING, 0, input);

                throw nvae_d42s0;
            }

            switch (alt42) 
            {
                case 1 :
                    // L9.g:284:2: tryConstruction
                    {
                    	PushFollow(FOLLOW_tryConstruction_in_beginEndConstruction853);
                    	tryConstruction341 = tryConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The sub-rule's result is passed upward unchanged, and the same holds
                      	   // for the other delegating cases below.
                      	   value = tryConstruction341; 
                    	}

                    }
                    break;
                case 2 :
                    // L9.g:286:4: ifConstruction
                    {
                    	PushFollow(FOLLOW_ifConstruction_in_beginEndConstruction860);
                    	ifConstruction342 = ifConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = ifConstruction342; 
                    	}

                    }
                    break;
                case 3 :
                    // L9.g:288:4: whileConstruction
                    {
                    	PushFollow(FOLLOW_whileConstruction_in_beginEndConstruction867);
                    	whileConstruction343 = whileConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = whileConstruction343; 
                    	}

                    }
                    break;
                case 4 :
                    // L9.g:290:4: foreachConstruction
                    {
                    	PushFollow(FOLLOW_foreachConstruction_in_beginEndConstruction874);
                    	foreachConstruction344 = foreachConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = foreachConstruction344; 
                    	}

                    }
                    break;
                case 5 :
                    // L9.g:292:4: forConstruction
                    {
                    	PushFollow(FOLLOW_forConstruction_in_beginEndConstruction881);
                    	forConstruction345 = forConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = forConstruction345; 
                    	}

                    }
                    break;
                case 6 :
                    // L9.g:294:4: endCycleConstruction
                    {
                    	PushFollow(FOLLOW_endCycleConstruction_in_beginEndConstruction888);
                    	endCycleConstruction346 = endCycleConstruction();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = endCycleConstruction346; 
                    	}

                    }
                    break;
                case 7 :
                    // L9.g:296:4: BACKSLASH
                    {
                    	// The backslash token is wrapped directly into a BackslashConstruction,
                    	// because no sub-rule builds it.
                    	BACKSLASH347 = (IToken)Match(input,BACKSLASH,FOLLOW_BACKSLASH_in_beginEndConstruction895); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = new BackslashConstruction(BACKSLASH347); 
                    	}

                    }
                    break;

            }
        }
        catch (RecognitionException re) 
    	{
            // As in memberAccess, recovery leaves value null whenever the error occurred before an
            // alternative completed.
            ReportError(re);
            Recover(input,re);
    	}
        finally 
    	{
            // Memoizes under KEYDICT at the start index, which pairs with the AlreadyParsedRule
            // check at the top.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, KEYDICT, beginEndConstruction_StartIndex); 
            }
        }
        return value;
    }
    // $ANTLR end "beginEndConstruction"

    // $ANTLR start "tryConstruction"
    // L9.g:298:1: tryConstruction returns [TryConstruction value] : ( KEYTRY | KEYEXCEPT | KEYENDTRY ENDOPERATOR );
    public TryConstruction tryConstruction() 
    {   
        // Holds one of three TryConstruction kinds, or null on failure.
        TryConstruction value = null;

        int tryConstruction_StartIndex = input.Index;
        IToken KEYTRY348 = null;
        IToken KEYEXCEPT349 = null;
        IToken KEYENDTRY350 = null;
        IToken ENDOPERATOR351 = null;

        try 
    	{
    	    // The ID token constant serves as this rule's memoization key, and the Memoize call in
    	    // finally uses the same one.
    	    if (state.backtracking > 0 && AlreadyParsedRule(input, ID)) 
    	    {
    	    	return value; 
    	    }
            // L9.g:299:2: ( KEYTRY | KEYEXCEPT | KEYENDTRY ENDOPERATOR )
            int alt43 = 3;
            // Each keyword maps to exactly one alternative, so a single token of lookahead is
            // enough and no predicate is needed.
            switch ( input.LA(1) ) 
            {
            case KEYTRY:
                {
                    alt43 = 1;
                }
                break;
            case KEYEXCEPT:
                {
                    alt43 = 2;
                }
                break;
            case KEYENDTRY:
                {
                    alt43 = 3;
                }
                break;
            default:
                // Reaching this branch means beginEndConstruction was bypassed or its lookahead
                // disagreed with this one. The same quiet-fail-or-throw rule applies.
                if ( state.backtracking > 0 ) {state.failed = true; return value;}
                NoViableAltException nvae_d43s0 =
                    new NoViableAltException("", KEYTRUE, 0, input);

                throw nvae_d43s0;
            }

            switch (alt43) 
            {
                case 1 :
                    // L9.g:300:2: KEYTRY
                    {
                    	KEYTRY348 = (IToken)Match(input,KEYTRY,FOLLOW_KEYTRY_in_tryConstruction912); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // try and except are single-token markers, so the closing-token
                      	   // argument is null.
                      	   value = new TryConstruction( TryConstruction.Kind.Try, KEYTRY348, null); 
                    	}

                    }
                    break;
                case 2 :
                    // L9.g:302:4: KEYEXCEPT
                    {
                    	KEYEXCEPT349 = (IToken)Match(input,KEYEXCEPT,FOLLOW_KEYEXCEPT_in_tryConstruction919); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // Same shape as the try case: one token, no closing token.
                      	   value = new TryConstruction( TryConstruction.Kind.Except, KEYEXCEPT349, null); 
                    	}

                    }
                    break;
                case 3 :
                    // L9.g:304:4: KEYENDTRY ENDOPERATOR
                    {
                    	// endtry needs a second token. If it is missing, Match fails here even
                    	// though KEYENDTRY was already consumed, and no value is built.
                    	KEYENDTRY350 = (IToken)Match(input,KEYENDTRY,FOLLOW_KEYENDTRY_in_tryConstruction926); if (state.failed) return value;
                    	ENDOPERATOR351 = (IToken)Match(input,7,FOLLOW_ENDOPERATOR_in_tryConstruction928); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // Unlike try and except, both tokens are stored, including the closing
                      	   // one.
                      	   value = new TryConstruction( TryConstruction.Kind.Endtry, KEYENDTRY350, ENDOPERATOR351); 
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
            	// Memoizes under the same ID key that the entry check used.
            	Memoize(input, ID, tryConstruction_StartIndex); 
            }
        }
        return value;
    }
    // $ANTLR end "tryConstruction"

    // $ANTLR start "ifConstruction"
    // L9.g:306:1: ifConstruction returns [IfConstruction value] : ( KEYIF expression KEYTHEN | KEYIF expression OPENSLASH | KEYIF expression | KEYELSIF expression KEYTHEN | KEYELSIF expression OPENSLASH | KEYELSIF expression | KEYELSE OPENSLASH | KEYELSE | KEYENDIF ENDOPERATOR );
    public IfConstruction ifConstruction() 
    {   
        // One of nine IfConstruction kinds, chosen by the form that matched.
        IfConstruction value = null;

        int ifConstruction_StartIndex = input.Index;
        IToken KEYIF352 = null;
        IToken KEYTHEN354 = null;
        IToken KEYIF355 = null;
        IToken OPENSLASH357 = null;
        IToken KEYIF358 = null;
        IToken KEYELSIF360 = null;
        IToken KEYTHEN362 = null;
        IToken KEYELSIF363 = null;
        IToken OPENSLASH365 = null;
        IToken KEYELSIF366 = null;
        IToken KEYELSE368 = null;
        IToken OPENSLASH369 = null;
        IToken KEYELSE370 = null;
        IToken KEYENDIF371 = null;
        IToken ENDOPERATOR372 = null;
        IExpression expression353 = null;

        IExpression expression356 = null;

        IExpression expression359 = null;

        IExpression expression361 = null;

        IExpression expression364 = null;

        IExpression expression367 = null;


        try 
    	{
    	    // PLUSMINUSOPERATOR serves as this rule's memoization key. The entry check and the
    	    // Memoize call in finally have to agree on it.
    	    if (state.backtracking > 0 && AlreadyParsedRule(input, PLUSMINUSOPERATOR)) 
    	    {
    	    	return value; 
    	    }
            // L9.g:307:2: ( KEYIF expression KEYTHEN | KEYIF expression OPENSLASH | KEYIF expression | KEYELSIF expression KEYTHEN | KEYELSIF expression OPENSLASH | KEYELSIF expression | KEYELSE OPENSLASH | KEYELSE | KEYENDIF ENDOPERATOR )
            int alt44 = 9;
            // The alternatives share prefixes of any length, for example "if <expr> then", "if
            // <expr> /" and "if <expr>". The prebuilt DFA dfa19 therefore scans ahead through the
            // expression to decide, instead of using one-token lookahead or separate predicates.
            alt44 = dfa19.Predict(input);
            switch (alt44) 
            {
                // The three if forms differ only in their closing token. Case 1 with then and case
                // 2 with the slash must be preferred over case 3, the bare form, or their closing
                // token would be left unconsumed.
                case 1 :
                    // L9.g:308:2: KEYIF expression KEYTHEN
                    {
                    	KEYIF352 = (IToken)Match(input,KEYIF,FOLLOW_KEYIF_in_ifConstruction945); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_ifConstruction947);
                    	expression353 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	KEYTHEN354 = (IToken)Match(input,KEYTHEN,FOLLOW_KEYTHEN_in_ifConstruction949); if (state.failed) return value;
                    	// The checks below follow the pattern used throughout: a failure at any
                    	// match returns null before any construction happens.
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The kind records which closing token ended the header. The then token
                      	   // is kept so that its position stays available.
                      	   value = new IfConstruction( IfConstruction.Kind.IfThen, KEYIF352, expression353, KEYTHEN354); 
                    	}

                    }
                    break;
                case 2 :
                    // L9.g:310:4: KEYIF expression OPENSLASH
                    {
                    	KEYIF355 = (IToken)Match(input,KEYIF,FOLLOW_KEYIF_in_ifConstruction956); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_ifConstruction958);
                    	expression356 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	OPENSLASH357 = (IToken)Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_ifConstruction960); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = new IfConstruction( IfConstruction.Kind.IfSlash, KEYIF355, expression356, OPENSLASH357); 
                    	}

                    }
                    break;
                case 3 :
                    // L9.g:312:4: KEYIF expression
                    {
                    	KEYIF358 = (IToken)Match(input,KEYIF,FOLLOW_KEYIF_in_ifConstruction967); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_ifConstruction969);
                    	expression359 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The bare form has no closing token, so the shorter constructor
                      	   // overload is used.
                      	   value = new IfConstruction( IfConstruction.Kind.If, KEYIF358, expression359); 
                    	}

                    }
                    break;
                case 4 :
                    // L9.g:314:4: KEYELSIF expression KEYTHEN
                    {
                    	KEYELSIF360 = (IToken)Match(input,KEYELSIF,FOLLOW_KEYELSIF_in_ifConstruction976); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_ifConstruction978);
                    	expression361 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	KEYTHEN362 = (IToken)Match(input,KEYTHEN,FOLLOW_KEYTHEN_in_ifConstruction980); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The elsif forms mirror the if forms one for one: then, slash, or
                      	   // none.
                      	   value = new IfConstruction( IfConstruction.Kind.ElsifThen, KEYELSIF360, expression361, KEYTHEN362); 
                    	}

                    }
                    break;
                case 5 :
                    // L9.g:316:4: KEYELSIF expression OPENSLASH
                    {
                    	KEYELSIF363 = (IToken)Match(input,KEYELSIF,FOLLOW_KEYELSIF_in_ifConstruction987); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_ifConstruction989);
                    	expression364 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	OPENSLASH365 = (IToken)Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_ifConstruction991); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = new IfConstruction( IfConstruction.Kind.ElsifSlash, KEYELSIF363, expression364, OPENSLASH365); 
                    	}

                    }
                    break;
                case 6 :
                    // L9.g:318:4: KEYELSIF expression
                    {
                    	KEYELSIF366 = (IToken)Match(input,KEYELSIF,FOLLOW_KEYELSIF_in_ifConstruction998); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_ifConstruction1000);
                    	expression367 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // A bare elsif, like a bare if, carries just the keyword and the
                      	   // condition.
                      	   value = new IfConstruction( IfConstruction.Kind.Elsif, KEYELSIF366, expression367); 
                    	}

                    }
                    break;
                case 7 :
                    // L9.g:320:4: KEYELSE OPENSLASH
                    {
                    	// else has no condition. Only the optional slash separates case 7 from
                    	// case 8, so the DFA must see the second token.
                    	KEYELSE368 = (IToken)Match(input,KEYELSE,FOLLOW_KEYELSE_in_ifConstruction1007); if (state.failed) return value;
                    	OPENSLASH369 = (IToken)Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_ifConstruction1009); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = new IfConstruction( IfConstruction.Kind.ElseSlash, KEYELSE368, OPENSLASH369); 
                    	}

                    }
                    break;
                case 8 :
                    // L9.g:322:4: KEYELSE
                    {
                    	KEYELSE370 = (IToken)Match(input,KEYELSE,FOLLOW_KEYELSE_in_ifConstruction1016); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // A plain else keeps only its own token.
                      	   value = new IfConstruction( IfConstruction.Kind.Else, KEYELSE370); 
                    	}

                    }
                    break;
                case 9 :
                    // L9.g:324:4: KEYENDIF ENDOPERATOR
                    {
                    	// endif, like endtry, must be followed by a closing token, and both tokens
                    	// are kept in the tree object.
                    	KEYENDIF371 = (IToken)Match(input,KEYENDIF,FOLLOW_KEYENDIF_in_ifConstruction1023); if (state.failed) return value;
                    	ENDOPERATOR372 = (IToken)Match(input,7,FOLLOW_ENDOPERATOR_in_ifConstruction1025); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = new IfConstruction( IfConstruction.Kind.Endif, KEYENDIF371, ENDOPERATOR372); 
                    	}

                    }
                    break;

            }
        }
        catch (RecognitionException re) 
    	{
            // Outside backtracking, an error inside the condition expression also ends up here.
            // Recovery uses the follow sets pushed before expression().
            ReportError(re);
            Recover(input,re);
    	}
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, PLUSMINUSOPERATOR, ifConstruction_StartIndex); 
            }
        }
        return value;
    }
    // $ANTLR end "ifConstruction"

    // $ANTLR start "whileConstruction"
    // L9.g:326:1: whileConstruction returns [WhileConstruction value] : ( KEYWHILE expression KEYDO | KEYWHILE expression ( OPENSLASH )? | KEYWHILE expression );
    public WhileConstruction whileConstruction() 
    {   
        // One of three WhileConstruction kinds, or null on failure.
        WhileConstruction value = null;

        int whileConstruction_StartIndex = input.Index;
        IToken KEYWHILE373 = null;
        IToken KEYDO375 = null;
        IToken KEYWHILE376 = null;
        IToken OPENSLASH378 = null;
        IToken KEYWHILE379 = null;
        IExpression expression374 = null;

        IExpression expression377 = null;

        IExpression expression380 = null;


        try 
    	{
    	    // KEYNOT serves as this rule's memoization key, and it pairs with the Memoize call in
    	    // finally.
    	    if (state.backtracking > 0 && AlreadyParsedRule(input, KEYNOT)) 
    	    {
    	    	return value; 
    	    }
            // L9.g:327:2: ( KEYWHILE expression KEYDO | KEYWHILE expression ( OPENSLASH )? | KEYWHILE expression )
            int alt46 = 3;
            // Every alternative begins with while, so the first token only filters out other
            // input. The real choice is made by the predicates below.
            int LA46_0 = input.LA(1);

            if ( (LA46_0 == KEYWHILE) )
            {
                int LA46_1 = input.LA(2);

                // The "do" form is tried first, then the form with an optional slash. For "while x
                // > 0 do", synpred62 succeeds and case 1 is taken.
                if ( (synpred62_L9()) )
                {
                    alt46 = 1;
                }
                else if ( (synpred65_L9()) )
                {
                    alt46 = 2;
                }
                else 
                {
                    // Used only when both trial parses fail.
                    alt46 = 3;
                }
            }
            else 
            {
                // KEYDICT appears here only as the decision argument of the exception.
                if ( state.backtracking > 0 ) {state.failed = true; return value;}
                NoViableAltException nvae_d46s0 =
                    new NoViableAltException("", KEYDICT, 0, input);

                throw nvae_d46s0;
            }
            switch (alt46) 
            {
                case 1 :
                    // L9.g:328:2: KEYWHILE expression KEYDO
                    {
                    	KEYWHILE373 = (IToken)Match(input,KEYWHILE,FOLLOW_KEYWHILE_in_whileConstruction1042); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_whileConstruction1044);
                    	expression374 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	KEYDO375 = (IToken)Match(input,KEYDO,FOLLOW_KEYDO_in_whileConstruction1049); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The do token is matched but not stored. The last constructor argument
                      	   // is null, and the kind Keyword records the form.
                      	   value = new WhileConstruction( CycleBlockKind.Keyword, KEYWHILE373, expression374, null); 
                    	}

                    }
                    break;
                case 2 :
                    // L9.g:330:4: KEYWHILE expression ( OPENSLASH )?
                    {
                    	KEYWHILE376 = (IToken)Match(input,KEYWHILE,FOLLOW_KEYWHILE_in_whileConstruction1060); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_whileConstruction1062);
                    	expression377 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	// L9.g:331:3: ( OPENSLASH )?
                    	int alt45 = 2;
                    	// The slash is optional in this alternative. When the next token is not
                    	// OPENSLASH, nothing is consumed and the kind is still Slash.
                    	int LA45_0 = input.LA(1);

                    	if ( (LA45_0 == OPENSLASH) )
                    	{
                    	    alt45 = 1;
                    	}
                    	switch (alt45) 
                    	{
                    	    case 1 :
                    	        // L9.g:0:0: OPENSLASH
                    	        {
                    	        	OPENSLASH378 = (IToken)Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_whileConstruction1067); if (state.failed) return value;

                    	        }
                    	        break;

                    	}

                    	// The kind is Slash whether or not the slash token was present.
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = new WhileConstruction( CycleBlockKind.Slash, KEYWHILE376, expression377, null); 
                    	}

                    }
                    break;
                case 3 :
                    // L9.g:333:4: KEYWHILE expression
                    {
                    	KEYWHILE379 = (IToken)Match(input,KEYWHILE,FOLLOW_KEYWHILE_in_whileConstruction1079); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_whileConstruction1081);
                    	expression380 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The single-operator form uses the shorter constructor overload, with
                      	   // no trailing argument.
                      	   value = new WhileConstruction( CycleBlockKind.SingleOperator, KEYWHILE379, expression380); 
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
            	Memoize(input, KEYNOT, whileConstruction_StartIndex); 
            }
        }
        return value;
    }
    // $ANTLR end "whileConstruction"

    // $ANTLR start "foreachConstruction"
    // L9.g:336:1: foreachConstruction returns [ForeachConstruction value] : ( KEYFOR KEYEACH ID KEYIN expression KEYDO | KEYFOR KEYEACH ID KEYIN expression OPENSLASH | KEYFOR KEYEACH ID KEYIN expression );
    public ForeachConstruction foreachConstruction() 
    {   
        // One of three ForeachConstruction kinds, or null on failure.
        ForeachConstruction value = null;

        int foreachConstruction_StartIndex = input.Index;
        IToken KEYFOR381 = null;
        IToken KEYEACH382 = null;
        IToken ID383 = null;
        IToken KEYIN384 = null;
        IToken KEYDO386 = null;
        IToken KEYFOR387 = null;
        IToken KEYEACH388 = null;
        IToken ID389 = null;
        IToken KEYIN390 = null;
        IToken OPENSLASH392 = null;
        IToken KEYFOR393 = null;
        IToken KEYEACH394 = null;
        IToken ID395 = null;
        IToken KEYIN396 = null;
        IExpression expression385 = null;

        IExpression expression391 = null;

        IExpression expression397 = null;


        try 
    	{
    	    // BINARYONLYOPERATOR serves as this rule's memoization key, matching the Memoize call
    	    // in finally.
    	    if (state.backtracking > 0 && AlreadyParsedRule(input, BINARYONLYOPERATOR)) 
    	    {
    	    	return value; 
    	    }
            // L9.g:337:2: ( KEYFOR KEYEACH ID KEYIN expression KEYDO | KEYFOR KEYEACH ID KEYIN expression OPENSLASH | KEYFOR KEYEACH ID KEYIN expression )
            int alt47 = 3;
            int LA47_0 = input.LA(1);

            // All three forms share the prefix "for each ID in expression". Only what follows the
            // expression tells them apart, which is why trial parses are needed.
            if ( (LA47_0 == KEYFOR) )
            {
                int LA47_1 = input.LA(2);

                // The "do" form is tried before the slash form. For "for each v in items /",
                // synpred66 fails at the slash and synpred67 succeeds, which gives case 2.
                if ( (synpred66_L9()) )
                {
                    alt47 = 1;
                }
                else if ( (synpred67_L9()) )
                {
                    alt47 = 2;
                }
                else 
                {
                    // Used only when neither the do nor the slash trial parse succeeds.
                    alt47 = 3;
                }
            }
            else 
            {
                // The ID token constant appears here only as the decision argument of the
                // exception.
                if ( state.backtracking > 0 ) {state.failed = true; return value;}
                NoViableAltException nvae_d47s0 =
                    new NoViableAltException("", ID, 0, input);

                throw nvae_d47s0;
            }
            switch (alt47) 
            {
                case 1 :
                    // L9.g:338:2: KEYFOR KEYEACH ID KEYIN expression KEYDO
                    {
                    	// The four leading tokens must appear in a fixed order. Any mismatch
                    	// during speculation sets state.failed and stops the sequence.
                    	KEYFOR381 = (IToken)Match(input,KEYFOR,FOLLOW_KEYFOR_in_foreachConstruction1101); if (state.failed) return value;
                    	KEYEACH382 = (IToken)Match(input,KEYEACH,FOLLOW_KEYEACH_in_foreachConstruction1103); if (state.failed) return value;
                    	ID383 = (IToken)Match(input,ID,FOLLOW_ID_in_foreachConstruction1105); if (state.failed) return value;
                    	KEYIN384 = (IToken)Match(input,KEYIN,FOLLOW_KEYIN_in_foreachConstruction1107); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_foreachConstruction1109);
                    	expression385 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	KEYDO386 = (IToken)Match(input,KEYDO,FOLLOW_KEYDO_in_foreachConstruction1114); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The loop variable token and the in token are kept together with the
                      	   // collection expression. The last argument is null, and the kind
                      	   // Keyword records the do form.
                      	   value = new ForeachConstruction( CycleBlockKind.Keyword, KEYFOR381, KEYEACH382, ID383, KEYIN384, expression385, null); 
                    	}

                    }
                    break;
                case 2 :
                    // L9.g:340:4: KEYFOR KEYEACH ID KEYIN expression OPENSLASH
                    {
                    	KEYFOR387 = (IToken)Match(input,KEYFOR,FOLLOW_KEYFOR_in_foreachConstruction1125); if (state.failed) return value;
                    	KEYEACH388 = (IToken)Match(input,KEYEACH,FOLLOW_KEYEACH_in_foreachConstruction1127); if (state.failed) return value;
                    	ID389 = (IToken)Match(input,ID,FOLLOW_ID_in_foreachConstruction1129); if (state.failed) return value;
                    	KEYIN390 = (IToken)Match(input,KEYIN,FOLLOW_KEYIN_in_foreachConstruction1131); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_foreachConstruction1133);
                    	expression391 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	// In this alternative the slash is required, unlike the optional slash in
                    	// whileConstruction.
                    	OPENSLASH392 = (IToken)Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_foreachConstruction1138); if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   value = new ForeachConstruction( CycleBlockKind.Slash, KEYFOR387, KEYEACH388, ID389, KEYIN390, expression391, null); 
                    	}

                    }
                    break;
                case 3 :
                    // L9.g:342:4: KEYFOR KEYEACH ID KEYIN expression
                    {
                    	KEYFOR393 = (IToken)Match(input,KEYFOR,FOLLOW_KEYFOR_in_foreachConstruction1149); if (state.failed) return value;
                    	KEYEACH394 = (IToken)Match(input,KEYEACH,FOLLOW_KEYEACH_in_foreachConstruction1151); if (state.failed) return value;
                    	ID395 = (IToken)Match(input,ID,FOLLOW_ID_in_foreachConstruction1153); if (state.failed) return value;
                    	KEYIN396 = (IToken)Match(input,KEYIN,FOLLOW_KEYIN_in_foreachConstruction1155); if (state.failed) return value;
                    	PushFollow(FOLLOW_expression_in_foreachConstruction1157);
                    	expression397 = expression();
                    	state._fsp--;
                    	if (state.failed) return value;
                    	if ( state.backtracking == 0 )
                    	{
                      	   // The single-operator form uses the overload without the trailing
                      	   // argument.
                      	   value = new ForeachConstruction( CycleBlockKind.SingleOperator, KEYFOR393, KEYEACH394, ID395, KEYIN396, expression397 ); 
                    	}

                    }
                    break;

            }
        }
        catch (RecognitionException re) 
    	{
            // Recovery after an error here consumes tokens according to the follow set pushed
            // before the failing element, and value remains null.
            ReportError(re);
            Recover(input,re);
    	}
        finally 
    	{
            // Memoizes under BINARYONLYOPERATOR at the recorded start index, so repeated predicate
            // trials at this position return at once.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, BINARYONLYOPERATOR, foreachConstruction_StartIndex); 
            }
        }
        return value;
    }
    // $ANTLR end "foreachConstruction"

}
}
