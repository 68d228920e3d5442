/*
 * Adds four lookahead deciders to the L9 parser, for decisions 6, 8, 11 and 19. Each one binds the
 * ANTLR runtime's table-driven prediction to a grammar rule named in its Description. When
 * prediction reaches a special state, the matching DFAn_SpecialStateTransition rewinds the token
 * stream and tries syntactic predicates in a fixed order. It then restores the stream position and
 * returns the next state, or fails.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Antlr.Runtime;

namespace L9Analysis
{
	#region Parser.

	public partial class L9Parser: Parser {
		protected class DFA6 : DFA {
			public DFA6(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
				: base(specialStateTransition) {
				// The base DFA reads these fields during prediction, so all of them are assigned
				// here before the instance is used. decisionNumber 6 matches the number passed to
				// NoViableAltException in DFA6_SpecialStateTransition.
				this.recognizer = recognizer;
				this.decisionNumber = 6;
				this.eot = DFA6_eot;
				this.eof = DFA6_eof;
				this.min = DFA6_min;
				this.max = DFA6_max;
				this.accept = DFA6_accept;
				this.special = DFA6_special;
				this.transition = DFA6_transition;
			}

			/// <summary>
			/// This text becomes the context of the NoViableAltException raised when decision 6
			/// finds no alternative.
			/// </summary>
			public override string Description {
				get {
					return "81:1: simpleOperator returns [IOperator result] : ( assignment | memberAccess | KEYGOTO LABEL | KEYCONTINUE | KEYBREAK | KEYRETURN returnExpression= expression | KEYRETURN );";
				}
			}
		}
		
		/// <summary>
		/// Decision 8 chooses among the expression alternatives, three of which begin with
		/// simpleExpression.
		/// </summary>
		protected class DFA8 : DFA {
			public DFA8(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
				: base(specialStateTransition) {
				this.recognizer = recognizer;
				this.decisionNumber = 8;
				this.eot = DFA8_eot;
				this.eof = DFA8_eof;
				this.min = DFA8_min;
				this.max = DFA8_max;
				this.accept = DFA8_accept;
				this.special = DFA8_special;
				this.transition = DFA8_transition;
			}

			public override string Description {
				get {
					return "99:1: expression returns [IExpression result] : ( unaryOperator simpleExpression | simpleExpression binaryOperator end= expression | simpleExpression | open= '(' internalExpression= expression close= ')' | newObject );";
				}
			}
		}
		/// <summary>
		/// Decision 11 chooses between a parameter list that continues after a comma and one that
		/// ends with a single expression.
		/// </summary>
		protected class DFA11 : DFA {
			public DFA11(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
				: base(specialStateTransition) {
				this.recognizer = recognizer;
				this.decisionNumber = 11;
				this.eot = DFA11_eot;
				this.eof = DFA11_eof;
				this.min = DFA11_min;
				this.max = DFA11_max;
				this.accept = DFA11_accept;
				this.special = DFA11_special;
				this.transition = DFA11_transition;
			}

			public override string Description {
				get {
					return "133:1: parameters returns [System.Collections.Generic.List<IExpression> result] : ( expression ',' others= parameters | expression );";
				}
			}
		}

		/// <summary>
		/// Decision 19 chooses among the nine ifConstruction forms. KEYIF and KEYELSIF each have
		/// three variants that differ only in what follows the expression.
		/// </summary>
		protected class DFA19 : DFA {
			public DFA19(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
				: base(specialStateTransition) {
				this.recognizer = recognizer;
				this.decisionNumber = 19;
				this.eot = DFA19_eot;
				this.eof = DFA19_eof;
				this.min = DFA19_min;
				this.max = DFA19_max;
				this.accept = DFA19_accept;
				this.special = DFA19_special;
				this.transition = DFA19_transition;
			}

			public override string Description {
				get {
					return "181:1: ifConstruction returns [IfConstruction result] : ( KEYIF expression KEYTHEN | KEYIF expression OPENSLASH | KEYIF expression | KEYELSIF expression KEYTHEN | KEYELSIF expression OPENSLASH | KEYELSIF expression | KEYELSE OPENSLASH | KEYELSE | KEYENDIF ENDOPERATOR );";
				}
			}
		}

		/// <summary>
		/// Receives the special state number and returns the predicted target state. It returns -1
		/// only while backtracking.
		/// </summary>
		protected internal int DFA6_SpecialStateTransition(DFA dfa, int s, IIntStream _input) {
			ITokenStream input = (ITokenStream)_input;
			int _s = s;
			s = -1;
			// The entry position is saved here. Each branch rewinds to the last mark, runs
			// predicates, then seeks back, so testing predicates consumes no tokens.
			int index6_1 = input.Index;
			switch ( _s ) {
				case 0 :
					input.Rewind();
					// The first predicate that succeeds wins, so reordering them changes the
					// chosen state. If neither matches, s stays -1.
					if ( (synpred7_L9()) ) { s = 6; }
					else if ( (synpred8_L9()) ) { s = 7; }
					input.Seek(index6_1);
					break;
				case 1 :
					input.Rewind();
					// State 1 cannot fail, because the unconditional branch sends it to state 9
					// whenever synpred12 does not match.
					if ( (synpred12_L9()) ) { s = 8; }
					else if ( (true) ) { s = 9; }
					input.Seek(index6_1);
					break;
			}
			if ( s >= 0 ) return s;
			// While backtracking, failure is signalled through state.failed and -1 instead of an
			// exception, so the enclosing speculative parse can try another path.
			if ( state.backtracking > 0 ) { state.failed = true; return -1; }
			// Outside backtracking, the error is reported through the DFA and then thrown. It
			// carries decision 6 and the special state that had no viable alternative.
			NoViableAltException nvae = new NoViableAltException(dfa.Description, 6, _s, input);
			dfa.Error(nvae);
			throw nvae;
		}

		protected internal int DFA8_SpecialStateTransition(DFA dfa, int s, IIntStream _input) {
			ITokenStream input = (ITokenStream)_input;
			int _s = s;
			s = -1;
			int index8_1 = input.Index;
			switch ( _s ) {
				case 0 :
					input.Rewind();
					// All four special states of decision 8 run the same test. synpred15 leads to
					// state 8, then synpred16 to state 9, and otherwise the error path below runs.
					if ( (synpred15_L9()) ) { s = 8; }
					else if ( (synpred16_L9()) ) { s = 9; }
					input.Seek(index8_1);
					break;
				case 1 :
					input.Rewind();
					if ( (synpred15_L9()) ) { s = 8; }
					else if ( (synpred16_L9()) ) { s = 9; }
					input.Seek(index8_1);
					break;
				case 2 :
					input.Rewind();
					if ( (synpred15_L9()) ) { s = 8; }
					else if ( (synpred16_L9()) ) { s = 9; }
					input.Seek(index8_1);
					break;
				case 3 :
					input.Rewind();
					if ( (synpred15_L9()) ) { s = 8; }
					else if ( (synpred16_L9()) ) { s = 9; }
					input.Seek(index8_1);
					break;
			}
			if ( s >= 0 ) return s;
			if ( state.backtracking > 0 ) { state.failed = true; return -1; }
			NoViableAltException nvae = new NoViableAltException(dfa.Description, 8, _s, input);
			dfa.Error(nvae);
			throw nvae;
		}

		protected internal int DFA11_SpecialStateTransition(DFA dfa, int s, IIntStream _input) {
			ITokenStream input = (ITokenStream)_input;
			int _s = s;
			s = -1;
			int index11_1 = input.Index;
			switch ( _s ) {
				case 0 :
					input.Rewind();
					// Special states 0 to 6 each test only synpred36 and fall back to state 9, so
					// none of them reaches the error path.
					if ( (synpred36_L9()) ) { s = 8; }
					else if ( (true) ) { s = 9; }
					input.Seek(index11_1);
					break;
				case 1 :
					input.Rewind();
					if ( (synpred36_L9()) ) { s = 8; }
					else if ( (true) ) { s = 9; }
					input.Seek(index11_1);
					break;
				case 2 :
					input.Rewind();
					if ( (synpred36_L9()) ) { s = 8; }
					else if ( (true) ) { s = 9; }
					input.Seek(index11_1);
					break;
				case 3 :
					input.Rewind();
					if ( (synpred36_L9()) ) { s = 8; }
					else if ( (true) ) { s = 9; }
					input.Seek(index11_1);
					break;
				case 4 :
					input.Rewind();
					if ( (synpred36_L9()) ) { s = 8; }
					else if ( (true) ) { s = 9; }
					input.Seek(index11_1);
					break;
				case 5 :
					input.Rewind();
					if ( (synpred36_L9()) ) { s = 8; }
					else if ( (true) ) { s = 9; }
					input.Seek(index11_1);
					break;
				case 6 :
					input.Rewind();
					if ( (synpred36_L9()) ) { s = 8; }
					else if ( (true) ) { s = 9; }
					input.Seek(index11_1);
					break;
			}
			if ( s >= 0 ) return s;
			if ( state.backtracking > 0 ) { state.failed = true; return -1; }
			NoViableAltException nvae = new NoViableAltException(dfa.Description, 11, _s, input);
			dfa.Error(nvae);
			throw nvae;
		}

		protected internal int DFA19_SpecialStateTransition(DFA dfa, int s, IIntStream _input) {
			ITokenStream input = (ITokenStream)_input;
			int _s = s;
			s = -1;
			int index19_1 = input.Index;
			switch ( _s ) {
				case 0 :
					input.Rewind();
					// State 0 tries three predicates for states 5, 6 and 7 with no fallback. If
					// all three fail, it ends in the error path.
					if ( (synpred54_L9()) ) { s = 5; }
					else if ( (synpred55_L9()) ) { s = 6; }
					else if ( (synpred56_L9()) ) { s = 7; }
					input.Seek(index19_1);
					break;
				case 1 :
					input.Rewind();
					// State 1 maps synpred57 to 59 onto states 8 to 10 in the same order.
					if ( (synpred57_L9()) ) { s = 8; }
					else if ( (synpred58_L9()) ) { s = 9; }
					else if ( (synpred59_L9()) ) { s = 10; }
					input.Seek(index19_1);
					break;
				case 2 :
					input.Rewind();
					if ( (synpred60_L9()) ) { s = 11; }
					else if ( (synpred61_L9()) ) { s = 12; }
					input.Seek(index19_1);
					break;
			}
			if ( s >= 0 ) return s;
			if ( state.backtracking > 0 ) { state.failed = true; return -1; }
			NoViableAltException nvae = new NoViableAltException(dfa.Description, 19, _s, input);
			dfa.Error(nvae);
			throw nvae;
		}
	}

	#endregion
}
