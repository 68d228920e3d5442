/*
 * Parses several statement forms of the L9 language into syntax objects: counted for-loop headers,
 * end-of-loop and end-of-method markers, and variable declarations with comma-separated names. It
 * also provides the syntactic predicates that choose between grammar alternatives by trial
 * parsing. Each rule method reads tokens from the shared input through Match and sub-rule calls,
 * pairing every PushFollow with a state._fsp-- decrement, and builds its result only when
 * state.backtracking is zero. While backtracking, failure is signalled through state.failed
 * instead of exceptions, and each rule's outcome is memoized by its start index so repeated trial
 * parses at one position are not redone. Each synpredN_L9 wrapper raises the backtracking level,
 * marks the stream, runs its fragment, then rewinds and reports success, so a predicate never
 * consumes input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using IList = System.Collections.IList;
using ArrayList = System.Collections.ArrayList;
using Map = System.Collections.IDictionary;
using HashMap = System.Collections.Hashtable;
using RecognizerSharedState = Antlr.Runtime.RecognizerSharedState;

namespace L9Analysis
{
public partial class L9Parser : Parser
{
    // $ANTLR start "forConstruction"
    // L9.g:208:1: forConstruction returns [ForConstruction c] : ( keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression KEYDO | keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression OPENSLASH | keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression );
    public ForConstruction forConstruction() // throws RecognitionException [1]
    {   
        // Stays null unless the chosen alternative finishes with backtracking at zero, so callers
        // get null after a trial parse, a failed match or error recovery.
        ForConstruction c = null;
        // Start position captured before any token is consumed; the finally block stores the memo
        // entry under this index so a later trial parse from the same spot can reuse the outcome.
        int forConstruction_StartIndex = input.Index;
        // Token of the for keyword, shared by all three alternatives and handed to ForConstruction
        // as its first token.
        IToken keyfor = null;
        IToken KEYTO1 = null;
        IToken EQUALITY2 = null;
        IToken KEYTO3 = null;
        IToken EQUALITY7 = null;
        IToken KEYTO8 = null;
        IToken EQUALITY9 = null;
        // Lower and upper bound expressions, reused by every alternative, while each alternative
        // keeps its own memberAccess, EQUALITY and KEYTO variables.
        IExpression e1 = null;

        IExpression e2 = null;

        TypeMemberAccess memberAccess5 = null;

        TypeMemberAccess memberAccess10 = null;

        TypeMemberAccess memberAccess11 = null;


        try 
    	{
    	    // While backtracking, a memo entry for this rule at the current index lets the call
    	    // return at once: AlreadyParsedRule either marks the attempt as failed or moves the
    	    // input past the earlier match, and a trial parse does not use the null result.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, SLASH) ) 
    	    {
    	    	return c; 
    	    }
            // L9.g:209:4: ( keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression KEYDO | keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression OPENSLASH | keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression )
            int alt32 = 3;
            // One token of lookahead only decides whether a for header can start here; all three
            // alternatives begin with KEYFOR and differ only after the upper bound, so trial
            // parses tell them apart.
            int LA32_0 = input.LA(1);

            if ( (LA32_0 == KEYFOR) )
            {
                int LA32_1 = input.LA(2);

                // Alternatives are tried longest first. For KEYFOR i EQUALITY 1 KEYTO n KEYDO,
                // synpred68 matches through KEYDO and alternative 1 wins; for the same header
                // ending in OPENSLASH, synpred68 fails at the last token and synpred69 succeeds.
                // Alternative 3 is a prefix of both, so it is taken only when neither predicate
                // matches, which keeps a trailing KEYDO or OPENSLASH from being left for the
                // caller.
                if ( (synpred68_L9()) )
                {
                    alt32 = 1;
                }
                else if ( (synpred69_L9()) )
                {
                    alt32 = 2;
                }
                else 
                {
                    // Reached when the header parses but is followed by neither KEYDO nor
                    // OPENSLASH, or when the header itself is malformed, in which case the Match
                    // calls of alternative 3 raise the error.
                    alt32 = 3;
                }
            }
            else 
            {
                // In a trial parse no exception is raised; the failed flag tells the enclosing
                // predicate to report false.
                if (state.backtracking > 0) {state.failed = true; return c;}
                // Outside backtracking a missing KEYFOR becomes a NoViableAltException, which the
                // catch block passes to ReportError and Recover.
                NoViableAltException nvae_d32s0 =
                    new NoViableAltException("", PLUSMINUSOPERATOR, 0, input);

                throw nvae_d32s0;
            }
            // Exactly one case runs per call, chosen by the decision above.
            switch (alt32) 
            {
               case 1 :
                   // L9.g:210:4: keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression KEYDO
                   {
                   	// Each Match is followed by a failed check because, while backtracking, a
                   	// mismatch sets state.failed and returns instead of throwing; carrying on
                   	// would consume tokens from the wrong position.
                   	keyfor=(IToken)Match(input,KEYFOR,FOLLOW_KEYFOR_in_forConstruction1177); if (state.failed) return c;
                   	// PushFollow records the tokens that may follow the sub-rule for use in error
                   	// recovery.
                   	PushFollow(FOLLOW_memberAccess_in_forConstruction1179);
                   	memberAccess5 = memberAccess();
                   	// Pops the entry pushed by PushFollow; the decrement comes before the failed
                   	// check so the follow stack stays balanced even when the sub-rule fails.
                   	state._fsp--;
                   	if (state.failed) return c;
                   	EQUALITY2=(IToken)Match(input,EQUALITY,FOLLOW_EQUALITY_in_forConstruction1181); if (state.failed) return c;
                   	PushFollow(FOLLOW_expression_in_forConstruction1185);
                   	e1 = expression();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	KEYTO1=(IToken)Match(input,KEYTO,FOLLOW_KEYTO_in_forConstruction1187); if (state.failed) return c;
                   	PushFollow(FOLLOW_expression_in_forConstruction1191);
                   	e2 = expression();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	// The KEYDO token is consumed but not kept; ForConstruction receives only the
                   	// kind CycleBlockKind.Keyword for how the loop body opens.
                   	Match(input,KEYDO,FOLLOW_KEYDO_in_forConstruction1196); if (state.failed) return c;
                   	// Actions run only at backtracking level zero, so a trial parse through this
                   	// rule builds no objects.
                   	if ( state.backtracking == 0 ) 
                   	{

                   	                  // The last constructor argument is null in all three
                   	                  // alternatives.
                   	                  c = new ForConstruction(CycleBlockKind.Keyword, keyfor, memberAccess5, EQUALITY2, e1, KEYTO1, e2, null);
                   	              
                   	}

                   }
                   break;
               case 2 :
                   // L9.g:214:4: keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression OPENSLASH
                   {
                   	// Same token sequence as alternative 1 up to the final token.
                   	keyfor=(IToken)Match(input,KEYFOR,FOLLOW_KEYFOR_in_forConstruction1207); if (state.failed) return c;
                   	PushFollow(FOLLOW_memberAccess_in_forConstruction1209);
                   	memberAccess10 = memberAccess();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	EQUALITY7=(IToken)Match(input,EQUALITY,FOLLOW_EQUALITY_in_forConstruction1211); if (state.failed) return c;
                   	PushFollow(FOLLOW_expression_in_forConstruction1215);
                   	e1 = expression();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	KEYTO8=(IToken)Match(input,KEYTO,FOLLOW_KEYTO_in_forConstruction1217); if (state.failed) return c;
                   	PushFollow(FOLLOW_expression_in_forConstruction1221);
                   	e2 = expression();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	// OPENSLASH replaces KEYDO as the final token, and like KEYDO it is not
                   	// stored.
                   	Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_forConstruction1226); if (state.failed) return c;
                   	if ( state.backtracking == 0 ) 
                   	{

                   	                  // Recorded as CycleBlockKind.Slash; the remaining arguments
                   	                  // match alternative 1.
                   	                  c = new ForConstruction(CycleBlockKind.Slash, keyfor, memberAccess10, EQUALITY7, e1, KEYTO8, e2, null);
                   	              
                   	}

                   }
                   break;
               case 3 :
                   // L9.g:218:4: keyfor= KEYFOR memberAccess EQUALITY expression KEYTO expression
                   {
                   	// No terminating token is matched here, so the header ends after the upper
                   	// bound expression and the next token is left to the caller.
                   	keyfor=(IToken)Match(input,KEYFOR,FOLLOW_KEYFOR_in_forConstruction1237); if (state.failed) return c;
                   	PushFollow(FOLLOW_memberAccess_in_forConstruction1239);
                   	memberAccess11 = memberAccess();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	EQUALITY9=(IToken)Match(input,EQUALITY,FOLLOW_EQUALITY_in_forConstruction1241); if (state.failed) return c;
                   	PushFollow(FOLLOW_expression_in_forConstruction1245);
                   	e1 = expression();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	KEYTO3=(IToken)Match(input,KEYTO,FOLLOW_KEYTO_in_forConstruction1247); if (state.failed) return c;
                   	PushFollow(FOLLOW_expression_in_forConstruction1251);
                   	e2 = expression();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	// Builds the result only outside trial parses, as in the other alternatives.
                   	if ( state.backtracking == 0 ) 
                   	{

                   	                  // Recorded as CycleBlockKind.SingleOperator for a header
                   	                  // with neither KEYDO nor OPENSLASH.
                   	                  c = new ForConstruction(CycleBlockKind.SingleOperator, keyfor, memberAccess11, EQUALITY9, e1, KEYTO3, e2, null);
                   	              
                   	}

                   }
                   break;

            }
        }
        	catch (RecognitionException e) 
    		{
    			// After an error the rule reports it, lets Recover skip tokens, and returns
    			// whatever c holds, which stays null because the constructor call is the last step
    			// of each alternative.
    			ReportError(e);
    			Recover(input,e);
        	}
        finally 
    	{
            // Memo entries are stored only while backtracking, under the key SLASH and the start
            // index, recording either the stop position or the failure of this attempt.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, SLASH, forConstruction_StartIndex); 
            }
        }
        // Null in every path except a completed alternative at backtracking level zero.
        return c;
    }
    // $ANTLR end "forConstruction"

    // $ANTLR start "endCycleConstruction"
    // L9.g:222:1: endCycleConstruction returns [EndCycleConstruction c] : end= KEYENDDO ENDOPERATOR ;
    public EndCycleConstruction endCycleConstruction() // throws RecognitionException [1]
    {   
        // Null after a trial parse or an error, otherwise holds both tokens of the end-of-loop
        // marker.
        EndCycleConstruction c = null;
        // Start index used for the memo entry written in the finally block.
        int endCycleConstruction_StartIndex = input.Index;
        IToken end = null;
        IToken ENDOPERATOR12 = null;

        try 
    	{
    	    // Memo lookup and store for this rule use the key KEYAND together with the start
    	    // index.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, KEYAND) ) 
    	    {
    	    	return c; 
    	    }
            // L9.g:223:4: (end= KEYENDDO ENDOPERATOR )
            // L9.g:224:4: end= KEYENDDO ENDOPERATOR
            {
            	// The rule has a single alternative, so no lookahead decision precedes the
            	// matches.
            	end=(IToken)Match(input,KEYENDDO,FOLLOW_KEYENDDO_in_endCycleConstruction1272); if (state.failed) return c;
            	// Token type 7 must follow KEYENDDO directly; its token is kept for the result.
            	ENDOPERATOR12=(IToken)Match(input,7,FOLLOW_ENDOPERATOR_in_endCycleConstruction1274); if (state.failed) return c;
            	// Skipped during trial parses, so the predicates that reach this rule create
            	// nothing.
            	if ( state.backtracking == 0 ) 
            	{

            	                  // Both matched tokens are stored in the result.
            	                  c = new EndCycleConstruction(end, ENDOPERATOR12);
            	              
            	}

            }

        }
        	catch (RecognitionException e) 
    		{
    			// On a mismatch c is still null, so callers receive null after recovery.
    			ReportError(e);
    			Recover(input,e);
        	}
        finally 
    	{
            // Stores this attempt's outcome under KEYAND only while backtracking.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, KEYAND, endCycleConstruction_StartIndex); 
            }
        }
        return c;
    }
    // $ANTLR end "endCycleConstruction"

    // $ANTLR start "endMethodConstruction"
    // L9.g:228:1: endMethodConstruction returns [EndMethodConstruction c] : ( end= KEYENDFUNCTION ENDOPERATOR | end= KEYENDPROCEDURE ENDOPERATOR );
    public EndMethodConstruction endMethodConstruction() // throws RecognitionException [1]
    {   
        // Null after a trial parse or an error, otherwise an EndMethodConstruction for either end
        // keyword.
        EndMethodConstruction c = null;
        // Start index for the memo entry written in the finally block.
        int endMethodConstruction_StartIndex = input.Index;
        IToken end = null;
        IToken ENDOPERATOR13 = null;
        IToken ENDOPERATOR14 = null;

        try 
    	{
    	    // Memo entries for this rule use the key KEYOR.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, KEYOR) ) 
    	    {
    	    	return c; 
    	    }
            // L9.g:229:4: ( end= KEYENDFUNCTION ENDOPERATOR | end= KEYENDPROCEDURE ENDOPERATOR )
            int alt33 = 2;
            // One token decides: KEYENDFUNCTION selects alternative 1, KEYENDPROCEDURE alternative
            // 2, and any other token is no viable alternative.
            int LA33_0 = input.LA(1);

            if ( (LA33_0 == KEYENDFUNCTION) )
            {
                alt33 = 1;
            }
            else if ( (LA33_0 == KEYENDPROCEDURE) )
            {
                alt33 = 2;
            }
            else 
            {
                // During a trial parse the mismatch only sets failed; otherwise the
                // NoViableAltException goes to the catch block.
                if (state.backtracking > 0) {state.failed = true; return c;}
                NoViableAltException nvae_d33s0 =
                    new NoViableAltException("", KEYNOT, 0, input);

                throw nvae_d33s0;
            }
            // Both cases share the end variable, and only one of them runs per call.
            switch (alt33) 
            {
               case 1 :
                   // L9.g:230:4: end= KEYENDFUNCTION ENDOPERATOR
                   {
                   	// Token type 7 must follow the keyword directly in both alternatives.
                   	end=(IToken)Match(input,KEYENDFUNCTION,FOLLOW_KEYENDFUNCTION_in_endMethodConstruction1294); if (state.failed) return c;
                   	ENDOPERATOR13=(IToken)Match(input,7,FOLLOW_ENDOPERATOR_in_endMethodConstruction1296); if (state.failed) return c;
                   	if ( state.backtracking == 0 ) 
                   	{

                   	                  // false marks the KEYENDFUNCTION form.
                   	                  c = new EndMethodConstruction(end, ENDOPERATOR13, false);
                   	              
                   	}

                   }
                   break;
               case 2 :
                   // L9.g:234:4: end= KEYENDPROCEDURE ENDOPERATOR
                   {
                   	end=(IToken)Match(input,KEYENDPROCEDURE,FOLLOW_KEYENDPROCEDURE_in_endMethodConstruction1303); if (state.failed) return c;
                   	ENDOPERATOR14=(IToken)Match(input,7,FOLLOW_ENDOPERATOR_in_endMethodConstruction1305); if (state.failed) return c;
                   	if ( state.backtracking == 0 ) 
                   	{

                   	                  // true marks the KEYENDPROCEDURE form; the flag is the only
                   	                  // difference between the two results.
                   	                  c = new EndMethodConstruction(end, ENDOPERATOR14, true);
                   	              
                   	}

                   }
                   break;

            }
        }
        	catch (RecognitionException e) 
    		{
    			// After recovery the method returns null, as no result was built.
    			ReportError(e);
    			Recover(input,e);
        	}
        finally 
    	{
            // Stores this attempt's outcome under KEYOR only while backtracking.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, KEYOR, endMethodConstruction_StartIndex); 
            }
        }
        return c;
    }
    // $ANTLR end "endMethodConstruction"

    // $ANTLR start "namesList"
    // L9.g:238:1: namesList returns [List<IToken> c] : (first= ID ',' tail= namesList | old= ID );
    public List<IToken> namesList() // throws RecognitionException [1]
    {   
        // Holds the identifiers in source order when parsing succeeds at backtracking level zero,
        // and null otherwise.
        List<IToken> c = null;
        int namesList_StartIndex = input.Index;
        // first is the head of a list with more names after it; old is the identifier when it is
        // the last or only name.
        IToken first = null;
        IToken old = null;
        // Result of the recursive call for the names after the first comma.
        List<IToken> tail = null;

        try 
    	{
    	    // Memo entries for this rule use the key BACKSLASH; each nested call records its own
    	    // start index.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, BACKSLASH) ) 
    	    {
    	    	return c; 
    	    }
            // L9.g:239:4: (first= ID ',' tail= namesList | old= ID )
            int alt34 = 2;
            // The first token must be ID in either alternative.
            int LA34_0 = input.LA(1);

            if ( (LA34_0 == ID) )
            {
                // Two tokens of lookahead are needed because both alternatives begin with ID.
                int LA34_1 = input.LA(2);

                // ID followed by T__122, the ',' of the grammar, means more names follow.
                if ( (LA34_1 == T__122) )
                {
                    alt34 = 1;
                }
                else if ( (LA34_1 == -1 || LA34_1 == 7) )
                {
                    // ID followed by end of input (-1) or by token type 7 ends the list; any other
                    // second token is rejected below.
                    alt34 = 2;
                }
                else 
                {
                    // Decision state 1 covers an ID with an unexpected second token, and state 0
                    // further down a list that does not start with ID.
                    if (state.backtracking > 0) {state.failed = true; return c;}
                    NoViableAltException nvae_d34s1 =
                        new NoViableAltException("", BINARYONLYOPERATOR, 1, input);

                    throw nvae_d34s1;
                }
            }
            else 
            {
                // During a trial parse only failed is set, outside one the exception goes to the
                // catch block.
                if (state.backtracking > 0) {state.failed = true; return c;}
                NoViableAltException nvae_d34s0 =
                    new NoViableAltException("", BINARYONLYOPERATOR, 0, input);

                throw nvae_d34s0;
            }
            switch (alt34) 
            {
               case 1 :
                   // L9.g:240:4: first= ID ',' tail= namesList
                   {
                   	// Each recursion level consumes one name and one comma, so a list of n names
                   	// nests n calls and the call depth grows with the list length.
                   	first=(IToken)Match(input,ID,FOLLOW_ID_in_namesList1322); if (state.failed) return c;
                   	Match(input,T__122,FOLLOW_122_in_namesList1324); if (state.failed) return c;
                   	PushFollow(FOLLOW_namesList_in_namesList1328);
                   	// tail comes back null during trial parses or after an error inside the nested
                   	// call, which the action below guards against with an empty list.
                   	tail = namesList();
                   	state._fsp--;
                   	if (state.failed) return c;
                   	if ( state.backtracking == 0 ) 
                   	{

                   	                  // The tail is copied into a new list and the head placed in
                   	                  // front. For a, b, c the innermost call returns [c], the
                   	                  // next [b, c] and the outermost [a, b, c].
                   	                  c = new List < IToken > (tail ?? new List < IToken > ());
                   	                  // Inserting at index 0 shifts the copied tail right, keeping
                   	                  // the names in source order.
                   	                  c.Insert(0, first);
                   	              
                   	}

                   }
                   break;
               case 2 :
                   // L9.g:244:4: old= ID
                   {
                   	old=(IToken)Match(input,ID,FOLLOW_ID_in_namesList1335); if (state.failed) return c;
                   	if ( state.backtracking == 0 ) 
                   	{

                   	                  // A single name yields a one-element list, the base case of
                   	                  // the recursion.
                   	                  c = new List < IToken > () { old }
                   	                  ;
                   	              
                   	}

                   }
                   break;

            }
        }
        	catch (RecognitionException e) 
    		{
    			ReportError(e);
    			Recover(input,e);
        	}
        finally 
    	{
            // Stores this attempt's outcome under BACKSLASH only while backtracking.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, BACKSLASH, namesList_StartIndex); 
            }
        }
        return c;
    }
    // $ANTLR end "namesList"

    // $ANTLR start "variablesDefinitionConstruction"
    // L9.g:248:1: variablesDefinitionConstruction returns [L9VariablesDefinition c] : var= KEYVAR namesList ENDOPERATOR ;
    public L9VariablesDefinition variablesDefinitionConstruction() // throws RecognitionException [1]
    {   
        // Null after a trial parse or an error, otherwise the declaration with its keyword, names
        // and final token.
        L9VariablesDefinition c = null;
        int variablesDefinitionConstruction_StartIndex = input.Index;
        IToken var = null;
        IToken ENDOPERATOR15 = null;
        // Identifier list from namesList; an error reported inside namesList leaves it null, and
        // it is passed to L9VariablesDefinition as it is.
        List<IToken> namesList16 = null;


        try 
    	{
    	    // Memo entries for this rule use the key KEYTRY.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, KEYTRY) ) 
    	    {
    	    	return c; 
    	    }
            // L9.g:249:4: (var= KEYVAR namesList ENDOPERATOR )
            // L9.g:250:4: var= KEYVAR namesList ENDOPERATOR
            {
            	// The sequence is KEYVAR, at least one name, then token type 7; for KEYVAR a ',' b
            	// followed by that token, the result holds the KEYVAR token, the list [a, b] and
            	// the final token.
            	var=(IToken)Match(input,KEYVAR,FOLLOW_KEYVAR_in_variablesDefinitionConstruction1351); if (state.failed) return c;
            	PushFollow(FOLLOW_namesList_in_variablesDefinitionConstruction1353);
            	// namesList stops before token type 7, which is then matched here.
            	namesList16 = namesList();
            	state._fsp--;
            	if (state.failed) return c;
            	ENDOPERATOR15=(IToken)Match(input,7,FOLLOW_ENDOPERATOR_in_variablesDefinitionConstruction1355); if (state.failed) return c;
            	// Skipped during trial parses, so no declaration object is created while
            	// backtracking.
            	if ( state.backtracking == 0 ) 
            	{

            	                  c = new L9VariablesDefinition(var, namesList16, ENDOPERATOR15);
            	              
            	}

            }

        }
        	catch (RecognitionException e) 
    		{
    			ReportError(e);
    			Recover(input,e);
        	}
        finally 
    	{
            if ( state.backtracking > 0 ) 
            {
            	// Stores this attempt's outcome under KEYTRY only while backtracking.
            	Memoize(input, KEYTRY, variablesDefinitionConstruction_StartIndex); 
            }
        }
        return c;
    }
    // $ANTLR end "variablesDefinitionConstruction"

    // $ANTLR start synpred7_L9
    public void synpred7_L9_fragment() {
        // L9.g:144:10: ( assignment )
        // L9.g:144:10: assignment
        {
        	// Fragments repeat a grammar alternative without actions or result values; they only
        	// consume tokens and set state.failed, and the matching synpred wrappers below rewind
        	// the input afterwards.
        	PushFollow(FOLLOW_assignment_in_synpred7_L9196);
        	assignment();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred7_L9

    // $ANTLR start synpred8_L9
    public void synpred8_L9_fragment() {
        // L9.g:145:10: ( memberAccess )
        // L9.g:145:10: memberAccess
        {
        	// Succeeds when a memberAccess can be parsed here; nothing after it is checked.
        	PushFollow(FOLLOW_memberAccess_in_synpred8_L9203);
        	memberAccess();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred8_L9

    // $ANTLR start synpred12_L9
    public void synpred12_L9_fragment() {
        // L9.g:149:4: ( KEYRETURN expression )
        // L9.g:149:4: KEYRETURN expression
        {
        	// Requires KEYRETURN followed by a full expression, so a bare KEYRETURN does not
        	// satisfy this predicate.
        	Match(input,KEYRETURN,FOLLOW_KEYRETURN_in_synpred12_L9233); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred12_L9237);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred12_L9

    // $ANTLR start synpred15_L9
    public void synpred15_L9_fragment() {
        // L9.g:163:4: ( simpleExpression binaryOperator expression )
        // L9.g:163:4: simpleExpression binaryOperator expression
        {
        	// Matches a simpleExpression, a binaryOperator and a further expression; input that
        	// satisfies this also satisfies synpred16, so a caller testing both has to test this
        	// one first for the binary form to be chosen.
        	PushFollow(FOLLOW_simpleExpression_in_synpred15_L9327);
        	simpleExpression();
        	state._fsp--;
        	if (state.failed) return ;
        	PushFollow(FOLLOW_binaryOperator_in_synpred15_L9329);
        	binaryOperator();
        	state._fsp--;
        	if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred15_L9333);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred15_L9

    // $ANTLR start synpred16_L9
    public void synpred16_L9_fragment() {
        // L9.g:164:4: ( simpleExpression )
        // L9.g:164:4: simpleExpression
        {
        	// Accepts any simpleExpression regardless of what follows it.
        	PushFollow(FOLLOW_simpleExpression_in_synpred16_L9342);
        	simpleExpression();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred16_L9

    // $ANTLR start synpred21_L9
    public void synpred21_L9_fragment() {
        // L9.g:198:4: ( KEYNEW memberAccess '(' parameters ')' )
        // L9.g:198:4: KEYNEW memberAccess '(' parameters ')'
        {
        	// KEYNEW, a memberAccess, then a parameters list enclosed by T__120 and T__121, the
        	// '(' and ')' of the grammar.
        	Match(input,KEYNEW,FOLLOW_KEYNEW_in_synpred21_L9423); if (state.failed) return ;
        	PushFollow(FOLLOW_memberAccess_in_synpred21_L9425);
        	memberAccess();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,T__120,FOLLOW_120_in_synpred21_L9429); if (state.failed) return ;
        	PushFollow(FOLLOW_parameters_in_synpred21_L9431);
        	parameters();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,T__121,FOLLOW_121_in_synpred21_L9435); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred21_L9

    // $ANTLR start synpred22_L9
    public void synpred22_L9_fragment() {
        // L9.g:199:4: ( KEYNEW '(' parameters ')' )
        // L9.g:199:4: KEYNEW '(' parameters ')'
        {
        	// Same as synpred21 but with no memberAccess between KEYNEW and the opening bracket.
        	Match(input,KEYNEW,FOLLOW_KEYNEW_in_synpred22_L9442); if (state.failed) return ;
        	Match(input,T__120,FOLLOW_120_in_synpred22_L9446); if (state.failed) return ;
        	PushFollow(FOLLOW_parameters_in_synpred22_L9448);
        	parameters();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,T__121,FOLLOW_121_in_synpred22_L9452); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred22_L9

    // $ANTLR start synpred36_L9
    public void synpred36_L9_fragment() {
        // L9.g:217:4: ( expression ',' parameters )
        // L9.g:217:4: expression ',' parameters
        {
        	// Needs at least two parameters: an expression, a comma (T__122) and a further
        	// parameters list.
        	PushFollow(FOLLOW_expression_in_synpred36_L9581);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,T__122,FOLLOW_122_in_synpred36_L9583); if (state.failed) return ;
        	PushFollow(FOLLOW_parameters_in_synpred36_L9587);
        	parameters();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred36_L9

    // $ANTLR start synpred38_L9
    public void synpred38_L9_fragment() {
        // L9.g:235:4: ( memberNameAccess '(' ')' )
        // L9.g:235:4: memberNameAccess '(' ')'
        {
        	// A memberNameAccess followed directly by T__120 and T__121, that is a call with
        	// nothing between the brackets.
        	PushFollow(FOLLOW_memberNameAccess_in_synpred38_L9686);
        	memberNameAccess();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,T__120,FOLLOW_120_in_synpred38_L9690); if (state.failed) return ;
        	Match(input,T__121,FOLLOW_121_in_synpred38_L9694); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred38_L9

    // $ANTLR start synpred40_L9
    public void synpred40_L9_fragment() {
        // L9.g:238:4: ( methodCallComponent memberAccessList )
        // L9.g:238:4: methodCallComponent memberAccessList
        {
        	// A methodCallComponent that continues with a memberAccessList.
        	PushFollow(FOLLOW_methodCallComponent_in_synpred40_L9766);
        	methodCallComponent();
        	state._fsp--;
        	if (state.failed) return ;
        	PushFollow(FOLLOW_memberAccessList_in_synpred40_L9770);
        	memberAccessList();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred40_L9

    // $ANTLR start synpred41_L9
    public void synpred41_L9_fragment() {
        // L9.g:239:4: ( memberNameAccess memberAccessList )
        // L9.g:239:4: memberNameAccess memberAccessList
        {
        	// A memberNameAccess that continues with a memberAccessList.
        	PushFollow(FOLLOW_memberNameAccess_in_synpred41_L9777);
        	memberNameAccess();
        	state._fsp--;
        	if (state.failed) return ;
        	PushFollow(FOLLOW_memberAccessList_in_synpred41_L9781);
        	memberAccessList();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred41_L9

    // $ANTLR start synpred42_L9
    public void synpred42_L9_fragment() {
        // L9.g:240:4: ( methodCallComponent )
        // L9.g:240:4: methodCallComponent
        {
        	// methodCallComponent alone; its input is a prefix of what synpred40 matches, making
        	// it the shorter of the two readings.
        	PushFollow(FOLLOW_methodCallComponent_in_synpred42_L9788);
        	methodCallComponent();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred42_L9

    // $ANTLR start synpred43_L9
    public void synpred43_L9_fragment() {
        // L9.g:242:4: ( methodCall memberAccessList )
        // L9.g:242:4: methodCall memberAccessList
        {
        	// A methodCall that continues with a memberAccessList.
        	PushFollow(FOLLOW_methodCall_in_synpred43_L9812);
        	methodCall();
        	state._fsp--;
        	if (state.failed) return ;
        	PushFollow(FOLLOW_memberAccessList_in_synpred43_L9814);
        	memberAccessList();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred43_L9

    // $ANTLR start synpred44_L9
    public void synpred44_L9_fragment() {
        // L9.g:243:4: ( ID memberAccessList )
        // L9.g:243:4: ID memberAccessList
        {
        	// A single ID token followed by a memberAccessList.
        	Match(input,ID,FOLLOW_ID_in_synpred44_L9821); if (state.failed) return ;
        	PushFollow(FOLLOW_memberAccessList_in_synpred44_L9823);
        	memberAccessList();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred44_L9

    // $ANTLR start synpred45_L9
    public void synpred45_L9_fragment() {
        // L9.g:244:4: ( methodCall )
        // L9.g:244:4: methodCall
        {
        	// methodCall alone, the shorter reading of what synpred43 matches.
        	PushFollow(FOLLOW_methodCall_in_synpred45_L9830);
        	methodCall();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred45_L9

    // $ANTLR start synpred54_L9
    public void synpred54_L9_fragment() {
        // L9.g:260:4: ( KEYIF expression KEYTHEN )
        // L9.g:260:4: KEYIF expression KEYTHEN
        {
        	// KEYIF, an expression and KEYTHEN; synpred55 and synpred56 share the same prefix and
        	// differ only in the last token.
        	Match(input,KEYIF,FOLLOW_KEYIF_in_synpred54_L9945); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred54_L9947);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,KEYTHEN,FOLLOW_KEYTHEN_in_synpred54_L9949); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred54_L9

    // $ANTLR start synpred55_L9
    public void synpred55_L9_fragment() {
        // L9.g:261:4: ( KEYIF expression OPENSLASH )
        // L9.g:261:4: KEYIF expression OPENSLASH
        {
        	// KEYIF and an expression closed by OPENSLASH instead of KEYTHEN.
        	Match(input,KEYIF,FOLLOW_KEYIF_in_synpred55_L9956); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred55_L9958);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_synpred55_L9960); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred55_L9

    // $ANTLR start synpred56_L9
    public void synpred56_L9_fragment() {
        // L9.g:262:4: ( KEYIF expression )
        // L9.g:262:4: KEYIF expression
        {
        	// Accepts KEYIF with any valid expression, so it succeeds wherever synpred54 or
        	// synpred55 does.
        	Match(input,KEYIF,FOLLOW_KEYIF_in_synpred56_L9967); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred56_L9969);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred56_L9

    // $ANTLR start synpred57_L9
    public void synpred57_L9_fragment() {
        // L9.g:263:4: ( KEYELSIF expression KEYTHEN )
        // L9.g:263:4: KEYELSIF expression KEYTHEN
        {
        	// KEYELSIF, an expression and KEYTHEN, the same pattern as synpred54 with KEYELSIF as
        	// the first token.
        	Match(input,KEYELSIF,FOLLOW_KEYELSIF_in_synpred57_L9976); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred57_L9978);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,KEYTHEN,FOLLOW_KEYTHEN_in_synpred57_L9980); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred57_L9

    // $ANTLR start synpred58_L9
    public void synpred58_L9_fragment() {
        // L9.g:264:4: ( KEYELSIF expression OPENSLASH )
        // L9.g:264:4: KEYELSIF expression OPENSLASH
        {
        	// KEYELSIF and an expression closed by OPENSLASH.
        	Match(input,KEYELSIF,FOLLOW_KEYELSIF_in_synpred58_L9987); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred58_L9989);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_synpred58_L9991); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred58_L9

    // $ANTLR start synpred59_L9
    public void synpred59_L9_fragment() {
        // L9.g:265:4: ( KEYELSIF expression )
        // L9.g:265:4: KEYELSIF expression
        {
        	// KEYELSIF with any expression and no closing token, succeeding wherever synpred57 or
        	// synpred58 does.
        	Match(input,KEYELSIF,FOLLOW_KEYELSIF_in_synpred59_L9998); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred59_L91000);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;

        }
    }
    // $ANTLR end synpred59_L9

    // $ANTLR start synpred60_L9
    public void synpred60_L9_fragment() {
        // L9.g:268:4: ( KEYELSE OPENSLASH )
        // L9.g:268:4: KEYELSE OPENSLASH
        {
        	// KEYELSE directly followed by OPENSLASH.
        	Match(input,KEYELSE,FOLLOW_KEYELSE_in_synpred60_L91007); if (state.failed) return ;
        	Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_synpred60_L91009); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred60_L9

    // $ANTLR start synpred61_L9
    public void synpred61_L9_fragment() {
        // L9.g:269:4: ( KEYELSE )
        // L9.g:269:4: KEYELSE
        {
        	// KEYELSE alone, succeeding on any input where synpred60 succeeds.
        	Match(input,KEYELSE,FOLLOW_KEYELSE_in_synpred61_L91016); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred61_L9

    // $ANTLR start synpred62_L9
    public void synpred62_L9_fragment() {
        // L9.g:279:4: ( KEYWHILE expression KEYDO )
        // L9.g:279:4: KEYWHILE expression KEYDO
        {
        	// KEYWHILE, an expression and KEYDO.
        	Match(input,KEYWHILE,FOLLOW_KEYWHILE_in_synpred62_L91042); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred62_L91044);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,KEYDO,FOLLOW_KEYDO_in_synpred62_L91049); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred62_L9

    // $ANTLR start synpred65_L9
    public void synpred65_L9_fragment() {
        // L9.g:280:4: ( KEYWHILE expression ( OPENSLASH )? )
        // L9.g:280:4: KEYWHILE expression ( OPENSLASH )?
        {
        	// Unlike synpred62 the trailing OPENSLASH is optional, so this succeeds for KEYWHILE
        	// and any expression whether or not the slash follows.
        	Match(input,KEYWHILE,FOLLOW_KEYWHILE_in_synpred65_L91060); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred65_L91062);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	// L9.g:280:24: ( OPENSLASH )?
        	int alt36 = 2;
        	// A single token decides the optional part; without OPENSLASH the switch matches
        	// nothing and the fragment still ends successfully.
        	int LA36_0 = input.LA(1);

        	if ( (LA36_0 == OPENSLASH) )
        	{
        	    alt36 = 1;
        	}
        	switch (alt36) 
        	{
        	    case 1 :
        	        // L9.g:0:0: OPENSLASH
        	        {
        	        	Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_synpred65_L91067); if (state.failed) return ;

        	        }
        	        break;

        	}


        }
    }
    // $ANTLR end synpred65_L9

    // $ANTLR start synpred66_L9
    public void synpred66_L9_fragment() {
        // L9.g:291:4: ( KEYFOR KEYEACH ID KEYIN expression KEYDO )
        // L9.g:291:4: KEYFOR KEYEACH ID KEYIN expression KEYDO
        {
        	// KEYFOR, KEYEACH, an ID, KEYIN, an expression and KEYDO.
        	Match(input,KEYFOR,FOLLOW_KEYFOR_in_synpred66_L91101); if (state.failed) return ;
        	Match(input,KEYEACH,FOLLOW_KEYEACH_in_synpred66_L91103); if (state.failed) return ;
        	Match(input,ID,FOLLOW_ID_in_synpred66_L91105); if (state.failed) return ;
        	Match(input,KEYIN,FOLLOW_KEYIN_in_synpred66_L91107); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred66_L91109);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,KEYDO,FOLLOW_KEYDO_in_synpred66_L91114); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred66_L9

    // $ANTLR start synpred67_L9
    public void synpred67_L9_fragment() {
        // L9.g:292:4: ( KEYFOR KEYEACH ID KEYIN expression OPENSLASH )
        // L9.g:292:4: KEYFOR KEYEACH ID KEYIN expression OPENSLASH
        {
        	// The same header as synpred66 but closed by OPENSLASH.
        	Match(input,KEYFOR,FOLLOW_KEYFOR_in_synpred67_L91125); if (state.failed) return ;
        	Match(input,KEYEACH,FOLLOW_KEYEACH_in_synpred67_L91127); if (state.failed) return ;
        	Match(input,ID,FOLLOW_ID_in_synpred67_L91129); if (state.failed) return ;
        	Match(input,KEYIN,FOLLOW_KEYIN_in_synpred67_L91131); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred67_L91133);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_synpred67_L91138); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred67_L9

    // $ANTLR start synpred68_L9
    public void synpred68_L9_fragment() {
        // L9.g:210:4: ( KEYFOR memberAccess EQUALITY expression KEYTO expression KEYDO )
        // L9.g:210:4: KEYFOR memberAccess EQUALITY expression KEYTO expression KEYDO
        {
        	// Used by forConstruction to choose alternative 1; it repeats that alternative's
        	// matches without keeping any token.
        	Match(input,KEYFOR,FOLLOW_KEYFOR_in_synpred68_L91177); if (state.failed) return ;
        	PushFollow(FOLLOW_memberAccess_in_synpred68_L91179);
        	memberAccess();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,EQUALITY,FOLLOW_EQUALITY_in_synpred68_L91181); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred68_L91185);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,KEYTO,FOLLOW_KEYTO_in_synpred68_L91187); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred68_L91191);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,KEYDO,FOLLOW_KEYDO_in_synpred68_L91196); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred68_L9

    // $ANTLR start synpred69_L9
    public void synpred69_L9_fragment() {
        // L9.g:214:4: ( KEYFOR memberAccess EQUALITY expression KEYTO expression OPENSLASH )
        // L9.g:214:4: KEYFOR memberAccess EQUALITY expression KEYTO expression OPENSLASH
        {
        	// Used by forConstruction to choose alternative 2 once synpred68 has failed; only the
        	// final OPENSLASH differs.
        	Match(input,KEYFOR,FOLLOW_KEYFOR_in_synpred69_L91207); if (state.failed) return ;
        	PushFollow(FOLLOW_memberAccess_in_synpred69_L91209);
        	memberAccess();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,EQUALITY,FOLLOW_EQUALITY_in_synpred69_L91211); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred69_L91215);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,KEYTO,FOLLOW_KEYTO_in_synpred69_L91217); if (state.failed) return ;
        	PushFollow(FOLLOW_expression_in_synpred69_L91221);
        	expression();
        	state._fsp--;
        	if (state.failed) return ;
        	Match(input,OPENSLASH,FOLLOW_OPENSLASH_in_synpred69_L91226); if (state.failed) return ;

        }
    }
    // $ANTLR end synpred69_L9

    // $ANTLR start synpred15_L9
    public bool synpred15_L9() 
    {
        // Raising the backtracking level makes Match and the rule methods fail through
        // state.failed and skip all actions, so the fragment runs as a pure test.
        state.backtracking++;
        // Mark records the stream position so the input can be restored however far the fragment
        // got.
        int start = input.Mark();
        try 
        {
            synpred15_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            // A RecognitionException that does reach here is only written to standard error;
            // success is still judged by state.failed.
            Console.Error.WriteLine("impossible: "+re);
        }
        // Read before failed is cleared below, since clearing it would lose the outcome.
        bool success = !state.failed;
        // Rewinding undoes every token the fragment consumed, so a predicate never advances the
        // parser.
        input.Rewind(start);
        // Each wrapper lowers the level by exactly the amount it raised it, so nested predicates
        // leave the outer level unchanged.
        state.backtracking--;
        // Clearing failed keeps a false result from leaking into the caller, which continues as if
        // nothing had been matched.
        state.failed = false;
        // True when the fragment matched all its tokens from the marked position.
        return success;
    }
    /// <summary>
    /// Reports whether KEYNEW, a memberAccess and a bracketed parameters list start here, using the
    /// same mark, rewind and reset steps as synpred15.
    /// </summary>
    public bool synpred21_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred21_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYNEW is followed directly by a bracketed parameters list, leaving the
    /// input where it was.
    /// </summary>
    public bool synpred22_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred22_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a memberNameAccess with empty brackets starts here, without consuming input.
    /// </summary>
    public bool synpred38_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred38_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a methodCallComponent followed by a memberAccessList starts here.
    /// </summary>
    public bool synpred40_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred40_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a memberNameAccess followed by a memberAccessList starts here.
    /// </summary>
    public bool synpred41_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred41_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a methodCallComponent can be parsed here, the shorter reading of synpred40.
    /// </summary>
    public bool synpred42_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred42_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a methodCall followed by a memberAccessList starts here.
    /// </summary>
    public bool synpred43_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred43_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether an ID followed by a memberAccessList starts here.
    /// </summary>
    public bool synpred44_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred44_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a methodCall can be parsed here, the shorter reading of synpred43.
    /// </summary>
    public bool synpred45_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred45_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a KEYWHILE header closed by KEYDO starts here.
    /// </summary>
    public bool synpred62_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred62_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a KEYWHILE header starts here, with or without a closing OPENSLASH.
    /// </summary>
    public bool synpred65_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred65_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a KEYFOR KEYEACH header closed by KEYDO starts here.
    /// </summary>
    public bool synpred66_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred66_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a KEYFOR KEYEACH header closed by OPENSLASH starts here.
    /// </summary>
    public bool synpred67_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred67_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Called first by forConstruction; true when the counted header closed by KEYDO can be
    /// matched, with the input restored either way.
    /// </summary>
    public bool synpred68_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred68_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Called by forConstruction only after synpred68 returned false; true when the counted header
    /// ends in OPENSLASH.
    /// </summary>
    public bool synpred69_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred69_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }
    /// <summary>
    /// Reports whether an assignment can be parsed here, building nothing because actions are
    /// skipped while backtracking.
    /// </summary>
    public bool synpred7_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred7_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a memberAccess can be parsed here.
    /// </summary>
    public bool synpred8_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred8_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYRETURN followed by an expression starts here.
    /// </summary>
    public bool synpred12_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred12_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether a simpleExpression can be parsed here, true on any input where synpred15 is
    /// also true.
    /// </summary>
    public bool synpred16_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred16_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether an expression, a comma and further parameters start here.
    /// </summary>
    public bool synpred36_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred36_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYIF, an expression and KEYTHEN start here.
    /// </summary>
    public bool synpred54_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred54_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYIF and an expression closed by OPENSLASH start here.
    /// </summary>
    public bool synpred55_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred55_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYIF followed by any expression starts here.
    /// </summary>
    public bool synpred56_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred56_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYELSIF, an expression and KEYTHEN start here.
    /// </summary>
    public bool synpred57_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred57_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYELSIF and an expression closed by OPENSLASH start here.
    /// </summary>
    public bool synpred58_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred58_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYELSIF followed by any expression starts here.
    /// </summary>
    public bool synpred59_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred59_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether KEYELSE directly followed by OPENSLASH starts here.
    /// </summary>
    public bool synpred60_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred60_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }

    /// <summary>
    /// Reports whether the next token is KEYELSE, restoring the input and the failed flag like
    /// every other wrapper.
    /// </summary>
    public bool synpred61_L9() 
    {
        state.backtracking++;
        int start = input.Mark();
        try 
        {
            synpred61_L9_fragment(); // can never throw exception
        }
        catch (RecognitionException re)
        {
            Console.Error.WriteLine("impossible: "+re);
        }
        bool success = !state.failed;
        input.Rewind(start);
        state.backtracking--;
        state.failed = false;
        return success;
    }
}
}
