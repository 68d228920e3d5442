/*
 * Recognises the operand-level syntax of an expression language: object creation, constants,
 * dictionary keys, unary and binary operators, comma-separated argument lists, if-style
 * conditional expressions, member access, method calls and chains of member access. Every rule
 * method follows one protocol on the shared parser state: while `state.backtracking` is above zero
 * the parser is only speculating, so no result objects are built and failure is reported through
 * `state.failed`. In that mode each rule also records its outcome per start position, so repeated
 * speculation is cheap. Outside speculation, a mismatch raises a `RecognitionException`, which is
 * reported and recovered from, and the rule returns whatever it had built, possibly null. Rules
 * call one another recursively; `parameters` and `memberAccessList` build their lists right to
 * left by prepending to the result of their own recursive call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;

namespace L9Analysis
{
	public partial class L9Parser : Antlr.Runtime.Parser
	{

		// $ANTLR start "newObject"
		// L9Parser.g:140:1: private newObject returns [NewObject c] : ( KEYNEW memberAccess '(' parameters ')' | KEYNEW '(' parameters ')' | KEYNEW memberAccess );
		/**
		 * new A.B()
		 * new (a, b)
		 * new D
		 */
		public NewObject newObject() // throws RecognitionException [1]
		{
			// Stays null on every failure path and during speculation; callers only get an object
			// from a successful non-speculative parse.
			NewObject c = null;

			// Start position used as the memoization key for this rule in the finally block,
			// together with the rule number 9.
			int newObject_StartIndex = input.Index;

			IList<IExpression> l = null;
			IList<IExpression> e = null;
			TypeMemberAccess f = null;



			try
			{
				// During speculation, if this rule was already tried at this exact input position,
				// the recorded outcome is reused instead of parsing again.
				if (state.backtracking > 0 && AlreadyParsedRule(input, 9))
				{
					return c;
				}
				// The three forms all begin with KEYNEW, so one token of lookahead cannot separate
				// them. The syntactic predicates are tried in order: the
				// member-access-with-arguments form, then the bare parenthesised argument form,
				// and anything else falls to the bare member-access form.
				int alt10 = 3;
				int LA10_0 = input.LA(1);

				if ((LA10_0 == KEYNEW))
				{
					int LA10_1 = input.LA(2);

					if ((synpred21_L9()))
					{
						alt10 = 1;
					}
					else if ((synpred22_L9()))
					{
						alt10 = 2;
					}
					else
					{
						alt10 = 3;
					}

				}
				else
				{
					// Speculative parses must not throw; they flag failure and unwind so that the
					// enclosing predicate can try another alternative.
					if (state.backtracking > 0) { state.failed = true; return c; }
					NoViableAltException nvae_d10s0 =
						new NoViableAltException("", 10, 0, input);

					throw nvae_d10s0;
				}
				switch (alt10)
				{
				case 1:
					{
						// L9Parser.g:145:16: KEYNEW f= memberAccess '(' l= parameters ')'
						{
							IToken tokenKEYNEW12 =
								(IToken)Match(input, KEYNEW, FOLLOW_KEYNEW_in_newObject423); if (state.failed) return c;
							// Each PushFollow must be balanced by the `_fsp--` after the call
							// returns. The follow stack is what error recovery consults to find
							// resynchronisation points.
							PushFollow(FOLLOW_memberAccess_in_newObject425);
							f = memberAccess();
							state._fsp--;
							if (state.failed) return c;
							IToken char_literal13 =
								(IToken)Match(input, 120, FOLLOW_120_in_newObject429); if (state.failed) return c;
							PushFollow(FOLLOW_parameters_in_newObject431);
							l = parameters();
							state._fsp--;
							if (state.failed) return c;
							IToken char_literal14 =
								(IToken)Match(input, 121, FOLLOW_121_in_newObject435); if (state.failed) return c;
							// The AST node is only constructed when not speculating, so predicate
							// runs leave no objects behind.
							if (state.backtracking == 0)
							{
								// Both parenthesis tokens are kept along with the KEYNEW token,
								// presumably for source positions; the argument-only form below
								// passes the same three tokens.
								c = new NewObject(f, l, tokenKEYNEW12, char_literal13, char_literal14);
							}

						}
					}
					break;
				case 2:
					{
						// L9Parser.g:146:16: KEYNEW '(' e= parameters ')'
						{
							IToken tokenKEYNEW15 =
								(IToken)Match(input, KEYNEW, FOLLOW_KEYNEW_in_newObject442); if (state.failed) return c;
							IToken char_literal16 =
								(IToken)Match(input, 120, FOLLOW_120_in_newObject446); if (state.failed) return c;
							PushFollow(FOLLOW_parameters_in_newObject448);
							e = parameters();
							state._fsp--;
							if (state.failed) return c;
							IToken char_literal17 =
								(IToken)Match(input, 121, FOLLOW_121_in_newObject452); if (state.failed) return c;
							if (state.backtracking == 0)
							{
								c = new NewObject(e, tokenKEYNEW15, char_literal16, char_literal17);
							}

						}
					}
					break;
				case 3:
					{
						// L9Parser.g:147:16: KEYNEW f= memberAccess
						{
							IToken tokenKEYNEW18 =
								(IToken)Match(input, KEYNEW, FOLLOW_KEYNEW_in_newObject459); if (state.failed) return c;
							PushFollow(FOLLOW_memberAccess_in_newObject461);
							f = memberAccess();
							state._fsp--;
							if (state.failed) return c;
							if (state.backtracking == 0)
							{
								// This form has no parentheses, so only the KEYNEW token is
								// available for position information.
								c = new NewObject(f, tokenKEYNEW18);
							}

						}
					}
					break;
				}
			}
			catch (RecognitionException re)
			{
				// After reporting, Recover consumes tokens until a resynchronisation point.
				// Parsing continues and c is returned as it stands, usually null.
				ReportError(re);
				Recover(input, re);
			}
			finally
			{
				// Runs on success, failure and early return alike, so every speculative attempt at
				// this position is recorded for later AlreadyParsedRule checks.
				if (state.backtracking > 0) { Memoize(input, 9, newObject_StartIndex); }
			}
			return c;
		}

		// $ANTLR start "constant"
		// L9Parser.g:150:1: private constant returns [Constant c] : ( INT | UINT | FLOAT | STRING | BOOL | ID | KEYNULL | KEYUNDEFINED );
		public Constant constant() // throws RecognitionException [1]
		{
			Constant c = null;

			int constant_StartIndex = input.Index;

			IToken s = null;

			try
			{
				if (state.backtracking > 0 && AlreadyParsedRule(input, 10))
				{
					return c;
				}
				// L9Parser.g:151:2: ( INT | UINT | FLOAT | STRING | BOOL | ID | KEYNULL | KEYUNDEFINED )
				{
					// The token is captured before it is consumed, because it becomes the
					// constant's payload.
					s = (IToken)input.LT(1);
					// A single range test covers all eight token kinds listed in the rule. This
					// depends on INT through KEYUNDEFINED being numbered contiguously in the token
					// vocabulary; reordering the token types would silently change which tokens
					// count as constants.
					if ((input.LA(1) >= INT && input.LA(1) <= KEYUNDEFINED))
					{
						input.Consume();
						// A successful match clears the recovery flag so that later errors are
						// reported again, and clears any failure left by an earlier speculative
						// attempt.
						state.errorRecovery = false; state.failed = false;
					}
					else
					{
						// Same no-throw rule for speculation as in the other rules; only a real
						// parse raises MismatchedSetException.
						if (state.backtracking > 0) { state.failed = true; return c; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						throw mse;
					}

					if (state.backtracking == 0)
					{
						// The constant keeps the raw token; its kind (number, string, boolean,
						// identifier, null, undefined) is left to Constant to interpret from the
						// token type.
						c = new Constant(s);
					}

				}
			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input, re);
			}
			finally
			{
				if (state.backtracking > 0) { Memoize(input, 10, constant_StartIndex); }
			}
			return c;
		}

		// $ANTLR start "dictionaryConstant"
		// L9Parser.g:153:1: private dictionaryConstant returns [DictionaryConstant c] : KEYDICT i= ( INT | STRING | ID ) ;
		public DictionaryConstant dictionaryConstant() // throws RecognitionException [1]
		{
			DictionaryConstant c = null;

			int dictionaryConstant_StartIndex = input.Index;

			IToken i = null;
			IToken KEYDICT20 = null;

			try
			{
				if (state.backtracking > 0 && AlreadyParsedRule(input, 11))
				{
					return c;
				}
				// L9Parser.g:154:7: KEYDICT i= ( INT | STRING | ID )
				{
					// KEYDICT is required first. Match reports a failure during speculation
					// through `state.failed` rather than by throwing, hence the immediate check.
					KEYDICT20 = (IToken)Match(input, KEYDICT, FOLLOW_KEYDICT_in_dictionaryConstant506); if (state.failed) return c;
					i = (IToken)input.LT(1);
					// Only three key kinds are accepted here, unlike the wider range allowed by
					// `constant`; for example a FLOAT or BOOL after KEYDICT is a mismatch.
					if (input.LA(1) == INT || input.LA(1) == STRING || input.LA(1) == ID)
					{
						input.Consume();
						state.errorRecovery = false; state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return c; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						throw mse;
					}

					if (state.backtracking == 0)
					{
						// The key token is wrapped as an ordinary Constant, so a dictionary key is
						// represented with the same type as a literal operand.
						c = new DictionaryConstant(KEYDICT20, new Constant(i));
					}

				}
			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input, re);
			}
			finally
			{
				if (state.backtracking > 0) { Memoize(input, 11, dictionaryConstant_StartIndex); }
			}
			return c;
		}

		// $ANTLR start "unaryOperator"
		// L9Parser.g:158:1: private unaryOperator returns [IToken c] : u= ( PLUSMINUSOPERATOR | '!' | '~' | KEYNOT ) ;
		public IToken unaryOperator() // throws RecognitionException [1]
		{
			IToken c = null;

			int unaryOperator_StartIndex = input.Index;

			IToken u = null;

			try
			{
				if (state.backtracking > 0 && AlreadyParsedRule(input, 12))
				{
					return c;
				}
				// L9Parser.g:159:7: u= ( PLUSMINUSOPERATOR | '!' | '~' | KEYNOT )
				{
					u = (IToken)input.LT(1);
					// As in `constant`, this is a range test and assumes PLUSMINUSOPERATOR through
					// KEYNOT are numbered contiguously in the vocabulary.
					if ((input.LA(1) >= PLUSMINUSOPERATOR && input.LA(1) <= KEYNOT))
					{
						input.Consume();
						state.errorRecovery = false; state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return c; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						throw mse;
					}

					if (state.backtracking == 0)
					{
						// The operator is returned as its bare token rather than as a node; the
						// caller decides how to combine it with the operand.
						c = u;
					}

				}
			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input, re);
			}
			finally
			{
				if (state.backtracking > 0) { Memoize(input, 12, unaryOperator_StartIndex); }
			}
			return c;
		}

		// $ANTLR start "binaryOperator"
		// L9Parser.g:161:1: private binaryOperator returns [IToken c] : o= ( EQUALITY | PLUSMINUSOPERATOR | BINARYONLYOPERATOR .. KEYOR ) ;
		public IToken binaryOperator() // throws RecognitionException [1]
		{
			IToken c = null;

			int binaryOperator_StartIndex = input.Index;

			IToken o = null;

			try
			{
				if (state.backtracking > 0 && AlreadyParsedRule(input, 13))
				{
					return c;
				}
				// L9Parser.g:166:8: o= ( EQUALITY | PLUSMINUSOPERATOR | BINARYONLYOPERATOR .. KEYOR )
				{
					o = (IToken)input.LT(1);
					// PLUSMINUSOPERATOR is accepted here as well as by `unaryOperator`, so the
					// same token can act as a sign or as a binary operator depending on which rule
					// the caller invokes. The rest of the accepted set is one contiguous range,
					// BINARYONLYOPERATOR to KEYOR.
					if (input.LA(1) == EQUALITY || input.LA(1) == PLUSMINUSOPERATOR || (input.LA(1) >= BINARYONLYOPERATOR && input.LA(1) <= KEYOR))
					{
						input.Consume();
						state.errorRecovery = false; state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return c; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						throw mse;
					}

					if (state.backtracking == 0)
					{
						c = o;
					}

				}
			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input, re);
			}
			finally
			{
				if (state.backtracking > 0) { Memoize(input, 13, binaryOperator_StartIndex); }
			}
			return c;
		}


		// $ANTLR start "parameters"
		// L9Parser.g:173:1: private parameters returns [List<IExpression> c] : ( expression ',' parameters | expression );
		/**
		 * a,b,(c=1*2)
		 */
		public List<IExpression> parameters() // throws RecognitionException [1]
		{
			List<IExpression> c = null;

			int parameters_StartIndex = input.Index;

			IList<IExpression> p = null;

			IExpression e = null;
			IExpression ex = null;


			try
			{
				if (state.backtracking > 0 && AlreadyParsedRule(input, 14))
				{
					return c;
				}
				// L9Parser.g:174:5: ( expression ',' parameters | expression )
				int alt11 = 2;
				// Both alternatives begin with a full expression of unbounded length, so the
				// choice is delegated to a prediction automaton that scans ahead rather than to
				// fixed lookahead.
				alt11 = dfa11.Predict(input);
				switch (alt11)
				{
				case 1:
					{
						// L9Parser.g:180:7: expression ',' parameters
						{
							PushFollow(FOLLOW_expression_in_parameters581);
							e = expression();
							state._fsp--;
							if (state.failed) return c;
							Match(input, 122, FOLLOW_122_in_parameters583); if (state.failed) return c;
							PushFollow(FOLLOW_parameters_in_parameters587);
							p = parameters();
							state._fsp--;
							if (state.failed) return c;
							if (state.backtracking == 0)
							{
								// The list is built by recursion on the tail: for `a, b, c` the
								// innermost call returns `[c]`, the next copies it and inserts `b`
								// to get `[b, c]`, and the outermost produces `[a, b, c]`. Copying
								// leaves the inner call's list unchanged.
								c = new List<IExpression>(p);
								c.Insert(0, e);
							}

						}
					}
					break;
				case 2:
					{
						// L9Parser.g:187:11: expression
						{
							PushFollow(FOLLOW_expression_in_parameters594);
							ex = expression();
							state._fsp--;
							if (state.failed) return c;
							if (state.backtracking == 0)
							{
								// Base case of the recursion: the last argument alone becomes a
								// one-element list, so a successful parse never yields an empty
								// list.
								c = new List<IExpression>() { ex };
							}

						}
					}
					break;
				}
			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input, re);
			}
			finally
			{
				if (state.backtracking > 0) { Memoize(input, 14, parameters_StartIndex); }
			}
			return c;
		}

		// $ANTLR start "conditionExpression"
		// L9Parser.g:191:1: private conditionExpression returns [ConditionExpression c] : 'if' '(' condition= expression ',' ifresult= expression ',' elseresult= expression ')' ;
		public ConditionExpression conditionExpression() // throws RecognitionException [1]
		{
			ConditionExpression c = null;

			int conditionExpression_StartIndex = input.Index;

			IToken char_literal21 = null;
			IToken char_literal22 = null;
			IToken char_literal23 = null;
			IToken char_literal24 = null;
			IToken char_literal25 = null;
			IExpression condition = null;

			IExpression ifresult = null;

			IExpression elseresult = null;


			try
			{
				if (state.backtracking > 0 && AlreadyParsedRule(input, 15))
				{
					return c;
				}
				// L9Parser.g:192:4: 'if' '(' condition= expression ',' ifresult= expression ',' elseresult= expression ')'
				{
					// The rule has a fixed shape: the keyword, an opening token, three expressions
					// separated by commas, and a closing token. No alternative needs predicting.
					char_literal21 = (IToken)Match(input, 123, FOLLOW_123_in_conditionExpression611); if (state.failed) return c;
					char_literal22 = (IToken)Match(input, 120, FOLLOW_120_in_conditionExpression615); if (state.failed) return c;
					PushFollow(FOLLOW_expression_in_conditionExpression619);
					condition = expression();
					state._fsp--;
					if (state.failed) return c;
					char_literal23 = (IToken)Match(input, 122, FOLLOW_122_in_conditionExpression621); if (state.failed) return c;
					PushFollow(FOLLOW_expression_in_conditionExpression625);
					ifresult = expression();
					state._fsp--;
					if (state.failed) return c;
					char_literal24 = (IToken)Match(input, 122, FOLLOW_122_in_conditionExpression627); if (state.failed) return c;
					PushFollow(FOLLOW_expression_in_conditionExpression631);
					elseresult = expression();
					state._fsp--;
					if (state.failed) return c;
					char_literal25 = (IToken)Match(input, 121, FOLLOW_121_in_conditionExpression635); if (state.failed) return c;
					if (state.backtracking == 0)
					{
						// The condition, then-result and else-result are stored in that order. Of
						// the five punctuation tokens, only the keyword, the opening token and the
						// closing token are passed on.
						c = new ConditionExpression(condition, ifresult, elseresult, char_literal21, char_literal22, char_literal25);
					}

				}
			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input, re);
			}
			finally
			{
				if (state.backtracking > 0) { Memoize(input, 15, conditionExpression_StartIndex); }
			}
			return c;
		}

		// $ANTLR start "memberNameAccess"
		// L9Parser.g:195:1: private memberNameAccess returns [FieldAccessComponent c] : ( '[' expression ']' | '.' ID );
		/**
		 * .a - field access
		 * [a] - member access expression
		 */
		public FieldAccessComponent memberNameAccess() // throws RecognitionException [1]
		{
			FieldAccessComponent c = null;

			int memberNameAccess_StartIndex = input.Index;

			IToken s = null;
			IToken e = null;
			IToken d = null;
			IToken id = null;
			IExpression en = null;


			try
			{
				if (state.backtracking > 0 && AlreadyParsedRule(input, 16))
				{
					return c;
				}
				// L9Parser.g:196:4: ( '[' expression ']' | '.' ID )
				int alt12 = 2;
				int LA12_0 = input.LA(1);

				// One token decides the form: the bracket-opening token selects the indexed form,
				// and the dot token selects the named-field form.
				if ((LA12_0 == 124))
				{
					alt12 = 1;
				}
				else if ((LA12_0 == 126))
				{
					alt12 = 2;
				}
				else
				{
					if (state.backtracking > 0) { state.failed = true; return c; }
					NoViableAltException nvae_d12s0 =
						new NoViableAltException("", 12, 0, input);

					throw nvae_d12s0;
				}
				switch (alt12)
				{
				case 1:
					{
						// L9Parser.g:196:6: '[' expression ']'
						{
							s = (IToken)Match(input, 124, FOLLOW_124_in_memberNameAccess654); if (state.failed) return c;
							PushFollow(FOLLOW_expression_in_memberNameAccess656);
							en = expression();
							state._fsp--;
							if (state.failed) return c;
							e = (IToken)Match(input, 125, FOLLOW_125_in_memberNameAccess660); if (state.failed) return c;
							if (state.backtracking == 0)
							{
								// The indexed form keeps the inner expression together with both
								// bracket tokens.
								c = new FieldAccessComponent(en, s, e);
							}

						}
					}
					break;
				case 2:
					{
						// L9Parser.g:197:4: '.' ID
						{
							d = (IToken)Match(input, 126, FOLLOW_126_in_memberNameAccess669); if (state.failed) return c;
							id = (IToken)Match(input, ID, FOLLOW_ID_in_memberNameAccess671); if (state.failed) return c;
							if (state.backtracking == 0)
							{
								// The named form keeps the identifier and the dot token; there is
								// no expression.
								c = new FieldAccessComponent(id, d);
							}
						}
						break;
					}
				}
			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input, re);
			}
			finally
			{
				if (state.backtracking > 0) { Memoize(input, 16, memberNameAccess_StartIndex); }
			}
			return c;
		}

		// $ANTLR start "methodCallComponent"
		// L9Parser.g:199:1: private methodCallComponent returns [MethodCallComponent c] : ( memberNameAccess '(' ')' | memberNameAccess '(' parameters ')' );
		/**
		 * calls: .a() .b(c) [d]()
		 */
		public MethodCallComponent methodCallComponent() // throws RecognitionException [1]
		{
			MethodCallComponent c = null;

			int methodCallComponent_StartIndex = input.Index;

			IToken l = null;
			IToken r = null;
			FieldAccessComponent f = null;

			FieldAccessComponent ns = null;

			IList<IExpression> p = null;


			try
			{
				if (state.backtracking > 0 && AlreadyParsedRule(input, 17))
				{
					return c;
				}
				// L9Parser.g:200:4: ( memberNameAccess '(' ')' | memberNameAccess '(' parameters ')' )
				int alt13 = 2;
				int LA13_0 = input.LA(1);

				if ((LA13_0 == 124))
				{
					int LA13_1 = input.LA(2);

					// Both forms start with a full memberNameAccess, whose length is unbounded for
					// the bracketed form. The predicate therefore speculatively tests whether an
					// empty-argument call follows, and otherwise commits to the form with
					// arguments.
					if ((synpred38_L9()))
					{
						alt13 = 1;
					}
					else
					{
						alt13 = 2;
					}
				}
				else if ((LA13_0 == 126))
				{
					int LA13_2 = input.LA(2);

					if ((synpred38_L9()))
					{
						alt13 = 1;
					}
					else
					{
						alt13 = 2;
					}
				}
				else
				{
					if (state.backtracking > 0) { state.failed = true; return c; }
					NoViableAltException nvae_d13s0 =
						new NoViableAltException("", 13, 0, input);

					throw nvae_d13s0;
				}
				switch (alt13)
				{
				case 1:
					{
						// L9Parser.g:200:6: memberNameAccess '(' ')'
						{
							PushFollow(FOLLOW_memberNameAccess_in_methodCallComponent686);
							f = memberNameAccess();
							state._fsp--;
							if (state.failed) return c;
							l = (IToken)Match(input, 120, FOLLOW_120_in_methodCallComponent690); if (state.failed) return c;
							r = (IToken)Match(input, 121, FOLLOW_121_in_methodCallComponent694); if (state.failed) return c;
							if (state.backtracking == 0)
							{
								// An empty call is built from the accessor and the two parenthesis
								// tokens, with no argument list.
								c = new MethodCallComponent(f, l, r);
							}

						}
					}
					break;
				case 2:
					{
						// L9Parser.g:201:6: memberNameAccess '(' parameters ')'
						{
							PushFollow(FOLLOW_memberNameAccess_in_methodCallComponent701);
							ns = memberNameAccess();
							state._fsp--;
							if (state.failed) return c;
							l = (IToken)Match(input, 120, FOLLOW_120_in_methodCallComponent705); if (state.failed) return c;
							PushFollow(FOLLOW_parameters_in_methodCallComponent707);
							p = parameters();
							state._fsp--;
							if (state.failed) return c;
							r = (IToken)Match(input, 121, FOLLOW_121_in_methodCallComponent711); if (state.failed) return c;
							if (state.backtracking == 0)
							{
								// The argument list comes from `parameters`, which always holds at
								// least one expression when it succeeds.
								c = new MethodCallComponent(ns, p, l, r);
							}

						}
					}
					break;
			}


		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		finally
		{
			if (state.backtracking > 0) { Memoize(input, 17, methodCallComponent_StartIndex); }
		}
		return c;
	}

	// $ANTLR start "methodCall"
	// L9Parser.g:203:1: private methodCall returns [MethodCallComponent c] : ( ID '(' ')' | ID '(' parameters ')' );
	/**
	 * func()
	 * func(a, b)
	 */
	public MethodCallComponent methodCall() // throws RecognitionException [1]
	{
		MethodCallComponent c = null;

		int methodCall_StartIndex = input.Index;

		IToken l = null;
		IToken r = null;
		IToken i = null;
		IToken i2 = null;
		IList<IExpression> p = null;


		try
		{
			if (state.backtracking > 0 && AlreadyParsedRule(input, 18))
			{
				return c;
			}
			// L9Parser.g:204:4: ( ID '(' ')' | ID '(' parameters ')' )
			int alt14 = 2;
			int LA14_0 = input.LA(1);

			if ((LA14_0 == ID))
			{
				int LA14_1 = input.LA(2);

				// Three tokens of fixed lookahead decide the form: identifier and opening token,
				// then either the closing token for an empty call or a token from the set checked
				// on the next branch, which begins an argument. Any other third token is a
				// no-viable-alternative error.
				if ((LA14_1 == 120))
				{
					int LA14_2 = input.LA(3);

					if ((LA14_2 == 121))
					{
						alt14 = 1;
					}
					else if (((LA14_2 >= KEYNEW && LA14_2 <= KEYNOT) || LA14_2 == 120 || LA14_2 == 123))
					{
						alt14 = 2;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return c; }
						NoViableAltException nvae_d14s2 =
							new NoViableAltException("", 14, 2, input);

						throw nvae_d14s2;
					}

				}
				else
				{
					if (state.backtracking > 0) { state.failed = true; return c; }
					NoViableAltException nvae_d14s1 =
						new NoViableAltException("", 14, 1, input);

					throw nvae_d14s1;
				}
			}
			else
			{
				if (state.backtracking > 0) { state.failed = true; return c; }
				NoViableAltException nvae_d14s0 =
					new NoViableAltException("", 14, 0, input);

				throw nvae_d14s0;
			}
			switch (alt14)
			{
			case 1:
				{
					// L9Parser.g:204:6: i= ID '(' ')'
					{
						i = (IToken)Match(input, ID, FOLLOW_ID_in_methodCall726); if (state.failed) return c;
						l = (IToken)Match(input, 120, FOLLOW_120_in_methodCall730); if (state.failed) return c;
						r = (IToken)Match(input, 121, FOLLOW_121_in_methodCall734); if (state.failed) return c;
						if (state.backtracking == 0)
						{
							// Uses the same node type as a member call, but built from the plain
							// identifier token instead of an accessor component.
							c = new MethodCallComponent(i, l, r);
						}

					}
				}
				break;
			case 2:
				{
					// L9Parser.g:205:6: i2= ID '(' parameters ')'
					{
						i2 = (IToken)Match(input, ID, FOLLOW_ID_in_methodCall741); if (state.failed) return c;
						l = (IToken)Match(input, 120, FOLLOW_120_in_methodCall745); if (state.failed) return c;
						PushFollow(FOLLOW_parameters_in_methodCall747);
						p = parameters();
						state._fsp--;
						if (state.failed) return c;
						r = (IToken)Match(input, 121, FOLLOW_121_in_methodCall751); if (state.failed) return c;
						if (state.backtracking == 0)
						{
							// Argument form of the free-standing call; `p` holds the parsed
							// arguments in source order.
							c = new MethodCallComponent(i2, p, l, r);
						}

					}
				}
				break;
		}
	}
	catch (RecognitionException re)
	{
		ReportError(re);
		Recover(input, re);
	}
	finally
	{
		if (state.backtracking > 0) { Memoize(input, 18, methodCall_StartIndex); }
	}
	return c;
}

// $ANTLR start "memberAccessList"
// L9Parser.g:208:1: private memberAccessList returns [List<IMemberAccessComponent> c] : ( methodCallComponent memberAccessList | memberNameAccess memberAccessList | methodCallComponent | memberNameAccess );
/**
 * Member访问
 * .a 字段
 * .a() 方法
 * [a] 成员变量
 */
public List<IMemberAccessComponent> memberAccessList() // throws RecognitionException [1]
{
	List<IMemberAccessComponent> c = null;

	int memberAccessList_StartIndex = input.Index;

	IList<IMemberAccessComponent> l = null;

	MethodCallComponent m = null;
	FieldAccessComponent n = null;
	MethodCallComponent mo = null;
	FieldAccessComponent np = null;


	try
	{
		if (state.backtracking > 0 && AlreadyParsedRule(input, 19))
		{
			return c;
		}
		// L9Parser.g:209:4: ( methodCallComponent memberAccessList | memberNameAccess memberAccessList | methodCallComponent | memberNameAccess )
		int alt15 = 4;
		// All four alternatives start with either the bracket token or the dot token, so the
		// choice rests on ordered predicates. Longer chains are tried first, call before plain
		// access, so `.a()` is taken as a call rather than as field `.a` followed by something
		// else.
		int LA15_0 = input.LA(1);

		if ((LA15_0 == 124))
		{
			int LA15_1 = input.LA(2);

			// If the chain can continue after a call component, alternative 1 wins;
			// single-component alternatives are only used when nothing further can be parsed.
			if ((synpred40_L9()))
			{
				alt15 = 1;
			}
			else if ((synpred41_L9()))
			{
				alt15 = 2;
			}
			else if ((synpred42_L9()))
			{
				alt15 = 3;
			}
			else
			{
				alt15 = 4;
			}
		}
		else if ((LA15_0 == 126))
		{
			int LA15_2 = input.LA(2);

			if ((synpred40_L9()))
			{
				alt15 = 1;
			}
			else if ((synpred41_L9()))
			{
				alt15 = 2;
			}
			else if ((synpred42_L9()))
			{
				alt15 = 3;
			}
			else
			{
				alt15 = 4;
			}
		}
		else
		{
			if (state.backtracking > 0) { state.failed = true; return c; }
			NoViableAltException nvae_d15s0 =
				new NoViableAltException("", 15, 0, input);

			throw nvae_d15s0;
		}
		switch (alt15)
		{
		case 1:
			{
				// L9Parser.g:210:7: methodCallComponent memberAccessList
				{
					PushFollow(FOLLOW_methodCallComponent_in_memberAccessList766);
					m = methodCallComponent();
					state._fsp--;
					if (state.failed) return c;
					PushFollow(FOLLOW_memberAccessList_in_memberAccessList770);
					l = memberAccessList();
					state._fsp--;
					if (state.failed) return c;
					if (state.backtracking == 0)
					{
						// Components are prepended in source order. For `.a().b[c]` the innermost
						// call yields `[[c]]`, the next step gives `[.b, [c]]`, and this step
						// gives `[.a(), .b, [c]]`.
						c = new List<IMemberAccessComponent>(l);
						c.Insert(0, m);
					}

				}
			}
			break;
		case 2:
			{
				// L9Parser.g:217:7: memberNameAccess memberAccessList
				{
					PushFollow(FOLLOW_memberNameAccess_in_memberAccessList777);
					n = memberNameAccess();
					state._fsp--;
					if (state.failed) return c;
					PushFollow(FOLLOW_memberAccessList_in_memberAccessList781);
					l = memberAccessList();
					state._fsp--;
					if (state.failed) return c;
					if (state.backtracking == 0)
					{
						c = new List<IMemberAccessComponent>(l);
						c.Insert(0, n);
					}

				}
			}
			break;
		case 3:
			{
				// L9Parser.g:224:7: methodCallComponent
				{
					PushFollow(FOLLOW_methodCallComponent_in_memberAccessList788);
					mo = methodCallComponent();
					state._fsp--;
					if (state.failed) return c;
					if (state.backtracking == 0)
					{
						// Terminal case: a chain that ends in a call becomes a one-element list.
						c = new List<IMemberAccessComponent>() { mo };
					}

				}
			}
			break;
		case 4:
			{
				// L9Parser.g:231:7: memberNameAccess
				{
					PushFollow(FOLLOW_memberNameAccess_in_memberAccessList795);
					np = memberNameAccess();
					state._fsp--;
					if (state.failed) return c;
					if (state.backtracking == 0)
					{
						// Terminal case for a plain field or indexed access: the single accessor
						// forms the whole list.
						c = new List<IMemberAccessComponent>() { np };
					}

				}
			}
			break;
		}
	}
	catch (RecognitionException re)
	{
		ReportError(re);
		Recover(input, re);
	}
	finally
	{
		// Records the outcome for rule 19 at this start position, which the predicates above
		// depend on to avoid re-parsing the same chain again and again.
		if (state.backtracking > 0) { Memoize(input, 19, memberAccessList_StartIndex); }
	}
	return c;
}
}
}
