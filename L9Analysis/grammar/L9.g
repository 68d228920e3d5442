/*
 * L9 grammar of L9Analysis: the source of src/L9Lexer.cs and src/L9Parser*.cs.
 * The parser recognises one construction at a time (L9Analyzer.GetConstructions calls
 * construction() again and again); procedure and function headers are not parsed here.
 * Keywords are case-insensitive, in English and Russian, through the letter fragments below.
 *
 * Generate (Debian's antlr3, 3.5.x), from this folder:
 *     antlr3 -lib . -Xmaxinlinedfastates 10 -o /tmp/L9gen L9.g
 * L9Tokens.tokens keeps the token types of src/; -Xmaxinlinedfastates 10 gives the same
 * table-driven decisions as src/ (lexer DFA1, DFA44, DFA53; parser DFA6, DFA8, DFA11, DFA19).
 * src/ is not replaced by the output: only the DFA tables and the special-state transitions
 * were taken from it. The generator of src/ numbered one more synpred for "OPENSLASH?" in
 * whileConstruction, so the synpreds after it are named one higher in src/.
 * Debian's tool prints template warnings for the C# targets; they do not touch the tables.
 */
grammar L9;

options {
	language = CSharp2;
	backtrack = true;
	memoize = true;
	// Token types of the generated code (L9Tokens.tokens), kept fixed by this vocabulary.
	tokenVocab = L9Tokens;
}

tokens {
	BRACKETS;
	EXPRESSION;
}

@lexer::namespace { L9Analysis }
@parser::namespace { L9Analysis }

@parser::header {
using System.Collections.Generic;
}

@parser::members {
	protected override object RecoverFromMismatchedToken(IIntStream input, int ttype, BitSet follow)
	{
		throw new MismatchedTokenException(ttype, input);
	}

	public override object RecoverFromMismatchedSet(IIntStream input, RecognitionException e, BitSet follow)
	{
		throw e;
	}
}

construction returns [IL9Construction value]
	:	operatorConstruction { $value = $operatorConstruction.value; }
	|	beginEndConstruction { $value = $beginEndConstruction.value; }
	|	variablesDefinitionConstruction { $value = $variablesDefinitionConstruction.c; }
	;

operatorConstruction returns [OperatorConstruction value]
	:	( labels )? ( simpleOperator ( KEY_IF expression )? )? ENDOPERATOR
		{
			if($labels.value != null || $simpleOperator.value != null || $ENDOPERATOR != null
				&& $ENDOPERATOR.TokenIndex >= 0){
					$value = new OperatorConstruction($labels.value, $simpleOperator.value, $KEY_IF, $expression.value, $ENDOPERATOR);
				}
		}
	;

unknownConstruction
	:	( ~ENDOPERATOR )*
	;

simpleOperator returns [IOperator value]
	:	assignment { $value = $assignment.value; }
	|	memberAccess { $value = $memberAccess.value; }
	|	k=KEYGOTO LABEL { $value = new Goto($k, $LABEL); }
	|	k=KEYCONTINUE { $value = new Continue($k); }
	|	k=KEYBREAK { $value = new Break($k); }
	|	k=KEYRETURN e=expression { $value = new Return($k, $e.value); }
	|	k=KEYRETURN { $value = new Return($k); }
	;

labels returns [List<Label> value]
	:	l=LABEL s=':' l1=labels { $value = new List<Label>($l1.value); $value.Insert(0, new Label($l, $s)); }
	|	l=LABEL s=':' { $value = new List<Label>() { new Label($l, $s) }; }
	;

assignment returns [Assigning value]
	:	m=memberAccess ke=EQUALITY e=expression { if($ke != null && $ke.TokenIndex >= 0){ $value = new Assigning($m.value, $e.value); } }
	;

expression returns [IExpression value]
	:	unaryOperator simpleExpression { $value = new UnaryOperatorExpression($simpleExpression.value, $unaryOperator.c); }
	|	e2=simpleExpression binaryOperator e3=expression { $value = new BinaryOperatorExpression($e2.value, $e3.value, $binaryOperator.c); }
	|	simpleExpression { $value = $simpleExpression.value; }
	|	k='(' e4=expression r=')' { $value = new ExpressionInBrackets($e4.value, $k, $r); }
	|	newObject { $value = $newObject.c; }
	;

simpleExpression returns [IExpression value]
	:	conditionExpression { $value = $conditionExpression.c; }
	|	constant { $value = $constant.c; }
	|	dictionaryConstant { $value = $dictionaryConstant.c; }
	|	memberAccess { $value = $memberAccess.value; }
	;

/* new A.B(), new (a, b), new D */
newObject returns [NewObject c]
	:	n=KEYNEW f=memberAccess l='(' p=parameters r=')' { $c = new NewObject($f.value, $p.c, $n, $l, $r); }
	|	n=KEYNEW l='(' p=parameters r=')' { $c = new NewObject($p.c, $n, $l, $r); }
	|	n=KEYNEW f=memberAccess { $c = new NewObject($f.value, $n); }
	;

constant returns [Constant c]
	:	s=( INT | FLOAT | STRING | KEYTRUE | KEYFALSE | KEYUNDEFINED ) { $c = new Constant($s); }
	;

dictionaryConstant returns [DictionaryConstant c]
	:	KEYDICT i=( INT | STRING | ID ) { $c = new DictionaryConstant($KEYDICT, new Constant($i)); }
	;

unaryOperator returns [IToken c]
	:	u=( PLUSMINUSOPERATOR | KEYNOT ) { $c = $u; }
	;

binaryOperator returns [IToken c]
	:	o=( EQUALITY | PLUSMINUSOPERATOR | BINARYONLYOPERATOR | SLASH | KEYAND | KEYOR ) { $c = $o; }
	;

/* a, b, (c = 1 * 2) */
parameters returns [List<IExpression> c]
	:	e=expression ',' p=parameters { $c = new List<IExpression>($p.c); $c.Insert(0, $e.value); }
	|	ex=expression { $c = new List<IExpression>() { $ex.value }; }
	;

conditionExpression returns [ConditionExpression c]
	:	q='?' l='(' condition=expression ',' ifresult=expression ',' elseresult=expression r=')'
		{ $c = new ConditionExpression($condition.value, $ifresult.value, $elseresult.value, $q, $l, $r); }
	;

/* .a - field access, [a] - member access by expression */
memberNameAccess returns [FieldAccessComponent c]
	:	s='[' en=expression e=']' { $c = new FieldAccessComponent($en.value, $s, $e); }
	|	d='.' id=ID { $c = new FieldAccessComponent($id, $d); }
	;

/* calls: .a() .b(c) [d]() */
methodCallComponent returns [MethodCallComponent c]
	:	f=memberNameAccess l='(' r=')' { $c = new MethodCallComponent($f.c, $l, $r); }
	|	ns=memberNameAccess l='(' p=parameters r=')' { $c = new MethodCallComponent($ns.c, $p.c, $l, $r); }
	;

/* func(), func(a, b) */
methodCall returns [MethodCallComponent c]
	:	i=ID l='(' r=')' { $c = new MethodCallComponent($i, $l, $r); }
	|	i2=ID l='(' p=parameters r=')' { $c = new MethodCallComponent($i2, $p.c, $l, $r); }
	;

memberAccessList returns [List<IMemberAccessComponent> c]
	:	m=methodCallComponent l=memberAccessList { $c = new List<IMemberAccessComponent>($l.c); $c.Insert(0, $m.c); }
	|	n=memberNameAccess l=memberAccessList { $c = new List<IMemberAccessComponent>($l.c); $c.Insert(0, $n.c); }
	|	mo=methodCallComponent { $c = new List<IMemberAccessComponent>() { $mo.c }; }
	|	np=memberNameAccess { $c = new List<IMemberAccessComponent>() { $np.c }; }
	;

memberAccess returns [TypeMemberAccess value]
	:	methodCall memberAccessList { $value = new TypeMemberAccess((IMemberAccessComponent) $methodCall.c, (IList<IMemberAccessComponent>) $memberAccessList.c); }
	|	ID memberAccessList { $value = new TypeMemberAccess($ID, (IList<IMemberAccessComponent>) $memberAccessList.c); }
	|	methodCall { $value = new TypeMemberAccess((IMemberAccessComponent) $methodCall.c); }
	|	ID { $value = new TypeMemberAccess($ID); }
	;

beginEndConstruction returns [IBeginEndConstruction value]
	:	tryConstruction { $value = $tryConstruction.value; }
	|	ifConstruction { $value = $ifConstruction.value; }
	|	whileConstruction { $value = $whileConstruction.value; }
	|	foreachConstruction { $value = $foreachConstruction.value; }
	|	forConstruction { $value = $forConstruction.c; }
	|	endCycleConstruction { $value = $endCycleConstruction.c; }
	|	BACKSLASH { $value = new BackslashConstruction($BACKSLASH); }
	;

tryConstruction returns [TryConstruction value]
	:	KEYTRY { $value = new TryConstruction( TryConstruction.Kind.Try, $KEYTRY, null); }
	|	KEYEXCEPT { $value = new TryConstruction( TryConstruction.Kind.Except, $KEYEXCEPT, null); }
	|	KEYENDTRY ENDOPERATOR { $value = new TryConstruction( TryConstruction.Kind.Endtry, $KEYENDTRY, $ENDOPERATOR); }
	;

ifConstruction returns [IfConstruction value]
	:	KEYIF expression KEYTHEN { $value = new IfConstruction( IfConstruction.Kind.IfThen, $KEYIF, $expression.value, $KEYTHEN); }
	|	KEYIF expression OPENSLASH { $value = new IfConstruction( IfConstruction.Kind.IfSlash, $KEYIF, $expression.value, $OPENSLASH); }
	|	KEYIF expression { $value = new IfConstruction( IfConstruction.Kind.If, $KEYIF, $expression.value); }
	|	KEYELSIF expression KEYTHEN { $value = new IfConstruction( IfConstruction.Kind.ElsifThen, $KEYELSIF, $expression.value, $KEYTHEN); }
	|	KEYELSIF expression OPENSLASH { $value = new IfConstruction( IfConstruction.Kind.ElsifSlash, $KEYELSIF, $expression.value, $OPENSLASH); }
	|	KEYELSIF expression { $value = new IfConstruction( IfConstruction.Kind.Elsif, $KEYELSIF, $expression.value); }
	|	KEYELSE OPENSLASH { $value = new IfConstruction( IfConstruction.Kind.ElseSlash, $KEYELSE, $OPENSLASH); }
	|	KEYELSE { $value = new IfConstruction( IfConstruction.Kind.Else, $KEYELSE); }
	|	KEYENDIF ENDOPERATOR { $value = new IfConstruction( IfConstruction.Kind.Endif, $KEYENDIF, $ENDOPERATOR); }
	;

whileConstruction returns [WhileConstruction value]
	:	KEYWHILE expression KEYDO { $value = new WhileConstruction( CycleBlockKind.Keyword, $KEYWHILE, $expression.value, null); }
	|	KEYWHILE expression
		OPENSLASH? { $value = new WhileConstruction( CycleBlockKind.Slash, $KEYWHILE, $expression.value, null); }
	|	KEYWHILE expression { $value = new WhileConstruction( CycleBlockKind.SingleOperator, $KEYWHILE, $expression.value); }
	;

foreachConstruction returns [ForeachConstruction value]
	:	KEYFOR KEYEACH ID KEYIN expression KEYDO { $value = new ForeachConstruction( CycleBlockKind.Keyword, $KEYFOR, $KEYEACH, $ID, $KEYIN, $expression.value, null); }
	|	KEYFOR KEYEACH ID KEYIN expression OPENSLASH { $value = new ForeachConstruction( CycleBlockKind.Slash, $KEYFOR, $KEYEACH, $ID, $KEYIN, $expression.value, null); }
	|	KEYFOR KEYEACH ID KEYIN expression { $value = new ForeachConstruction( CycleBlockKind.SingleOperator, $KEYFOR, $KEYEACH, $ID, $KEYIN, $expression.value ); }
	;

forConstruction returns [ForConstruction c]
	:	keyfor=KEYFOR memberAccess EQUALITY e1=expression KEYTO e2=expression KEYDO
		{ $c = new ForConstruction(CycleBlockKind.Keyword, $keyfor, $memberAccess.value, $EQUALITY, $e1.value, $KEYTO, $e2.value, null); }
	|	keyfor=KEYFOR memberAccess EQUALITY e1=expression KEYTO e2=expression OPENSLASH
		{ $c = new ForConstruction(CycleBlockKind.Slash, $keyfor, $memberAccess.value, $EQUALITY, $e1.value, $KEYTO, $e2.value, null); }
	|	keyfor=KEYFOR memberAccess EQUALITY e1=expression KEYTO e2=expression
		{ $c = new ForConstruction(CycleBlockKind.SingleOperator, $keyfor, $memberAccess.value, $EQUALITY, $e1.value, $KEYTO, $e2.value, null); }
	;

endCycleConstruction returns [EndCycleConstruction c]
	:	end=KEYENDDO ENDOPERATOR { $c = new EndCycleConstruction($end, $ENDOPERATOR); }
	;

endMethodConstruction returns [EndMethodConstruction c]
	:	end=KEYENDFUNCTION ENDOPERATOR { $c = new EndMethodConstruction($end, $ENDOPERATOR, false); }
	|	end=KEYENDPROCEDURE ENDOPERATOR { $c = new EndMethodConstruction($end, $ENDOPERATOR, true); }
	;

namesList returns [List<IToken> c]
	:	first=ID ',' tail=namesList { $c = new List<IToken>($tail.c ?? new List<IToken>()); $c.Insert(0, $first); }
	|	old=ID { $c = new List<IToken>() { $old }; }
	;

variablesDefinitionConstruction returns [L9VariablesDefinition c]
	:	var=KEYVAR namesList ENDOPERATOR { $c = new L9VariablesDefinition($var, $namesList.c, $ENDOPERATOR); }
	;

/*
 * Lexer
 */

T__119 : ':' ;
T__120 : '(' ;
T__121 : ')' ;
T__122 : ',' ;
T__123 : '?' ;
T__124 : '[' ;
T__125 : ']' ;
T__126 : '.' ;

PLUSMINUSOPERATOR
	:	'+' | '-'
	;

BINARYONLYOPERATOR
	:	'*' | '%' | '<' | '>' | '<>' | '<=' | '>='
	;

EQUALITY
	:	'='
	;

KEYDICT
	:	D I C T
	|	S_ L_ O_ V_
	;
KEYAND
	:	A N D
	|	I_
	;
KEYOR
	:	O R
	|	I_ L_ I_
	;
KEYNOT
	:	N O T
	|	N_ E_
	;
KEYTRUE
	:	T R U E
	|	I_ S_ T_ I_ N_ A_
	;
KEYFALSE
	:	F A L S E
	|	L_ O_ Zh_ Soft_
	;
KEYUNDEFINED
	:	U N D E F I N E D
	|	N_ E_ O_ P_ R_ E_ D_ E_ L_ E_ N_ O_
	;
KEYNEW
	:	N E W
	|	N_ O_ V_ Y_ Ii_
	;
KEY_IF
	:	'_' I F
	|	'_' E_ S_ L_ I_
	;
KEYGOTO
	:	G O T O
	|	P_ E_ R_ E_ Ii_ T_ I_
	;
KEYRETURN
	:	R E T U R N
	|	V_ O_ Z_ V_ R_ A_ T_
	;
KEYCONTINUE
	:	C O N T I N U E
	|	P_ R_ O_ D_ O_ L_ Zh_ I_ T_ Soft_
	;
KEYBREAK
	:	B R E A K
	|	P_ R_ E_ R_ V_ A_ T_ Soft_
	;
KEYRAISE
	:	R A I S E
	|	V_ Y_ Z_ V_ A_ T_ Soft_ I_ S_ K_ L_ Yu_ Ch_ E_ N_ I_ E_
	;
KEYIF
	:	I F
	|	E_ S_ L_ I_
	;
KEYTHEN
	:	T H E N
	|	T_ O_ G_ D_ A_
	;
KEYELSIF
	:	E L S I F
	|	I_ N_ A_ Ch_ E_ E_ S_ L_ I_
	;
KEYENDIF
	:	E N D I F
	|	K_ O_ N_ E_ C_ E_ S_ L_ I_
	;
KEYELSE
	:	E L S E
	|	I_ N_ A_ Ch_ E_
	;
KEYFOR
	:	F O R
	|	D_ L_ Ya_
	;
KEYEACH
	:	E A C H
	|	K_ A_ Zh_ D_ O_ G_ O_
	;
KEYIN
	:	I N
	|	I_ Z_
	;
KEYTO
	:	T O
	|	P_ O_
	;
KEYWHILE
	:	W H I L E
	|	P_ O_ K_ A_
	;
KEYDO
	:	D O
	|	C_ I_ K_ L_
	;
KEYENDDO
	:	E N D D O
	|	K_ O_ N_ E_ C_ C_ I_ K_ L_ A_
	;
KEYTRY
	:	T R Y
	|	P_ O_ P_ Y_ T_ K_ A_
	;
KEYEXCEPT
	:	E X C E P T
	|	I_ S_ K_ L_ Yu_ Ch_ E_ N_ I_ E_
	;
KEYENDTRY
	:	E N D T R Y
	|	K_ O_ N_ E_ C_ P_ O_ P_ Y_ T_ K_ I_
	;
KEYEXECUTE
	:	E X E C U T E
	|	V_ Y_ P_ O_ L_ N_ I_ T_ Soft_
	;
KEYVAR
	:	V A R
	|	P_ E_ R_ E_ M_
	;
KEYENDFUNCTION
	:	E N D F U N C T I O N
	|	K_ O_ N_ E_ C_ F_ U_ N_ K_ C_ I_ I_
	;
KEYENDPROCEDURE
	:	E N D P R O C E D U R E
	|	K_ O_ N_ E_ C_ P_ R_ O_ C_ E_ D_ U_ R_ Y_
	;

OPENSLASH
	:	'/' '\r'? '\n'
	;

SLASH
	:	'/'
	;

BACKSLASH
	:	'\\'
	;

LABEL
	:	'~' ID
	;

ID
	:	( LETTER | '_' ) ( LETTER | '0'..'9' | '_' )*
	;

INT
	:	'0'..'9'+
	;

FLOAT
	:	( '0'..'9' )+ '.' ( '0'..'9' )* EXPONENT?
	|	'.' ( '0'..'9' )+ EXPONENT?
	|	( '0'..'9' )+ EXPONENT
	;

COMMENT
	:	'//' ~( '\n' | '\r' )* '\r'? '\n' { $channel = HIDDEN; }
	;

WS
	:	( ' ' | '\t' | '\r' | '\n' ) { $channel = HIDDEN; }
	;

STRING
	:	'"' ( ~'"' )* '"'
	;

fragment
EXPONENT
	:	( 'e' | 'E' ) ( '+' | '-' )? ( '0'..'9' )+
	;

fragment
HEX_DIGIT
	:	( '0'..'9' | 'a'..'f' | 'A'..'F' )
	;

fragment
ESC_SEQ
	:	'\\' ( 'b' | 't' | 'n' | 'f' | 'r' | '\"' | '\'' | '\\' )
	|	UNICODE_ESC
	|	OCTAL_ESC
	;

fragment
OCTAL_ESC
	:	'\\' ( '0'..'3' ) ( '0'..'7' ) ( '0'..'7' )
	|	'\\' ( '0'..'7' ) ( '0'..'7' )
	|	'\\' ( '0'..'7' )
	;

fragment
UNICODE_ESC
	:	'\\' 'u' HEX_DIGIT HEX_DIGIT HEX_DIGIT HEX_DIGIT
	;

ENDOPERATOR
	:	';' | EOF
	;

fragment
LETTER
	:	'A'..'Z' | 'a'..'z' | '\u0410'..'\u044F' | '\u0401' | '\u0451'
	;

fragment A : 'A' | 'a' ;
fragment B : 'B' | 'b' ;
fragment C : 'C' | 'c' ;
fragment D : 'D' | 'd' ;
fragment E : 'E' | 'e' ;
fragment F : 'F' | 'f' ;
fragment G : 'G' | 'g' ;
fragment H : 'H' | 'h' ;
fragment I : 'I' | 'i' ;
fragment J : 'J' | 'j' ;
fragment K : 'K' | 'k' ;
fragment L : 'L' | 'l' ;
fragment M : 'M' | 'm' ;
fragment N : 'N' | 'n' ;
fragment O : 'O' | 'o' ;
fragment P : 'P' | 'p' ;
fragment Q : 'Q' | 'q' ;
fragment R : 'R' | 'r' ;
fragment S : 'S' | 's' ;
fragment T : 'T' | 't' ;
fragment U : 'U' | 'u' ;
fragment V : 'V' | 'v' ;
fragment W : 'W' | 'w' ;
fragment X : 'X' | 'x' ;
fragment Y : 'Y' | 'y' ;
fragment Z : 'Z' | 'z' ;

/* Russian letters (Soft_ is the soft sign, Hard_ the hard sign) */
fragment A_ : '\u0410' | '\u0430' ;
fragment B_ : '\u0411' | '\u0431' ;
fragment V_ : '\u0412' | '\u0432' ;
fragment G_ : '\u0413' | '\u0433' ;
fragment D_ : '\u0414' | '\u0434' ;
fragment E_ : '\u0415' | '\u0435' ;
fragment Yo_ : '\u0401' | '\u0451' ;
fragment Zh_ : '\u0416' | '\u0436' ;
fragment Z_ : '\u0417' | '\u0437' ;
fragment I_ : '\u0418' | '\u0438' ;
fragment Ii_ : '\u0419' | '\u0439' ;
fragment K_ : '\u041A' | '\u043A' ;
fragment L_ : '\u041B' | '\u043B' ;
fragment M_ : '\u041C' | '\u043C' ;
fragment N_ : '\u041D' | '\u043D' ;
fragment O_ : '\u041E' | '\u043E' ;
fragment P_ : '\u041F' | '\u043F' ;
fragment R_ : '\u0420' | '\u0440' ;
fragment S_ : '\u0421' | '\u0441' ;
fragment T_ : '\u0422' | '\u0442' ;
fragment U_ : '\u0423' | '\u0443' ;
fragment F_ : '\u0424' | '\u0444' ;
fragment H_ : '\u0425' | '\u0445' ;
fragment C_ : '\u0426' | '\u0446' ;
fragment Ch_ : '\u0427' | '\u0447' ;
fragment Sh_ : '\u0428' | '\u0448' ;
fragment Shc_ : '\u0429' | '\u0449' ;
fragment Soft_ : '\u042C' | '\u044C' ;
fragment Y_ : '\u042B' | '\u044B' ;
fragment Hard_ : '\u042A' | '\u044A' ;
fragment Ea_ : '\u042D' | '\u044D' ;
fragment Yu_ : '\u042E' | '\u044E' ;
fragment Ya_ : '\u042F' | '\u044F' ;

OTHERSYMBOL
	:	~( '\u0000' | ' ' | '\t' | '\r' | '\n' )
	;
