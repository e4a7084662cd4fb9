/*
 * Unit tests that pin the exact text GenerateScreenObjects produces when it rewrites expressions
 * and captions into the target syntax. Each test method passes literal source strings to
 * ConvertExpression or AnalyzeCaption and compares the returned string with Assert.AreEqual, so
 * any change in spacing, casing or parenthesis placement fails these tests. The tests share the
 * result and converter fields, and every assertion reads result right after the call that set it,
 * so no check depends on a value left by another test. Every ConvertExpression call passes false
 * as the second argument, and one call also passes a third false argument.
 */
using FTConverter;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FTConverter.ObjectsScreen.Tests
{
    /// <summary>
    ///This is a test class for GenerateScreenObjects and is intended
    ///to contain all GenerateScreenObjects Unit Tests
    ///</summary>
    [TestClass()]
    public class GenerateScreenObjectsTests
    {
        /// <summary>
        /// Holds the output of the most recent conversion call; it starts as the empty string and
        /// is overwritten before every assertion.
        /// </summary>
        private string result = "";
        /// <summary>
        /// One instance serves every call within a test method, so each sequence of calls passes
        /// only if earlier calls leave no state that changes later output.
        /// </summary>
        private GenerateScreenObjects converter = new GenerateScreenObjects();

        /// <summary>
        /// Test the expressions with one char operators
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestOneCharOp()
        {
            //Empty
            result = converter.ConvertExpression("", false);
            // An empty expression must come back as the empty string, not null, because the
            // comparison is against an empty string literal.
            Assert.AreEqual("", result);
            result = converter.ConvertExpression("1", false);
            // A bare numeric literal passes through unchanged.
            Assert.AreEqual("1", result);

            //Sum
            result = converter.ConvertExpression("1 + 1", false);
            Assert.AreEqual("1 + 1", result);

            //Sub
            result = converter.ConvertExpression("1 - 1", false);
            Assert.AreEqual("1 - 1", result);

            //Mult
            result = converter.ConvertExpression("1 * 1", false);
            Assert.AreEqual("1 * 1", result);

            //Division
            result = converter.ConvertExpression("1 / 1", false);
            Assert.AreEqual("1 / 1", result);

            //Not
            result = converter.ConvertExpression("~ 1", false);
            // The bitwise not is wrapped in its own parentheses, and the space between the
            // operator and its operand is removed: "~ 1" becomes "(~1)".
            Assert.AreEqual("(~1)", result);

            //Modulo
            result = converter.ConvertExpression("1 % 1", false);
            // The % operator is rewritten into a function call with no space after the comma: "1 %
            // 1" becomes "mod(1,1)".
            Assert.AreEqual("mod(1,1)", result);

            //Or
            result = converter.ConvertExpression("1 | 1", false);
            // Bitwise or, and and xor, and the single-character comparisons that follow, keep
            // their symbol and surrounding spaces unchanged.
            Assert.AreEqual("1 | 1", result);
            
            //And
            result = converter.ConvertExpression("1 & 1", false);
            Assert.AreEqual("1 & 1", result);
            
            //Xor
            result = converter.ConvertExpression("1 ^ 1", false);
            Assert.AreEqual("1 ^ 1", result);
            
            //LT
            result = converter.ConvertExpression("1 < 1", false);
            Assert.AreEqual("1 < 1", result);

            //GT
            result = converter.ConvertExpression("1 > 1", false);
            Assert.AreEqual("1 > 1", result);

            //EQ
            result = converter.ConvertExpression("1 = 1", false);
            Assert.AreEqual("1 = 1", result);

            //Abort
            result = converter.ConvertExpression("?", false);
            // A lone question mark is kept as is.
            Assert.AreEqual("?", result);

            //Parentheses
            result = converter.ConvertExpression("(11)", false);
            Assert.AreEqual("(11)", result);

            //NOT and parentheses
            result = converter.ConvertExpression("NOT(tag1 < tag2)", false);
            // The keyword NOT is rewritten in mixed case as Not, and it is wrapped together with
            // its parenthesised operand in an outer pair of parentheses.
            Assert.AreEqual("(Not (tag1 < tag2))", result);

            //Expression with controller name and spaces on the tag
            result = converter.ConvertExpression(@"[Laminator]North_Letoff.Speed_Act + [Laminator]North_Letoff.Speed_Act2", false);
            // Each tag with a controller prefix is flattened, with the brackets and the dot
            // becoming underscores: "[Laminator]North_Letoff.Speed_Act" becomes
            // "Laminator_North_Letoff_Speed_Act". The operator between the tags is kept.
            Assert.AreEqual("Laminator_North_Letoff_Speed_Act + Laminator_North_Letoff_Speed_Act2", result);
        }
        
        /// <summary>
        /// Test the expressions with two chars operators
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestTwoCharOp()
        {
            //Not
            result = converter.ConvertExpression("NOT 1", false);
            // NOT written as a word is also wrapped: "NOT 1" becomes "(Not 1)". This keeps the
            // space that the ~ form drops.
            Assert.AreEqual("(Not 1)", result);

            //Modulo 1
            result = converter.ConvertExpression("1 MOD 1", false);
            // MOD written as a word gives the same function form as the % symbol.
            Assert.AreEqual("mod(1,1)", result);

            //Power
            result = converter.ConvertExpression("1 ** 1", false);
            // The double asterisk power operator becomes pow(a,b), again with no space after the
            // comma.
            Assert.AreEqual("pow(1,1)", result);

            //And 1
            result = converter.ConvertExpression("1 AND 1", false);
            // AND written as a word stays in capitals, and the && symbol in the next case is
            // rewritten to the same word, so both spellings give one output.
            Assert.AreEqual("1 AND 1", result);
            
            //And 2
            result = converter.ConvertExpression("1 && 1", false);
            Assert.AreEqual("1 AND 1", result);

            //Shift 1
            result = converter.ConvertExpression("1 >> 1", false);
            // Shift operators pass through unchanged.
            Assert.AreEqual("1 >> 1", result);

            //Shift 2
            result = converter.ConvertExpression("1 << 1", false);
            Assert.AreEqual("1 << 1", result);

            //Or 1
            result = converter.ConvertExpression("1 OR 1", false);
            Assert.AreEqual("1 OR 1", result);

            //Or 2
            result = converter.ConvertExpression("1 || 1", false);
            // || is rewritten to OR in the same way that && is rewritten to AND.
            Assert.AreEqual("1 OR 1", result);

            //EQ 1
            result = converter.ConvertExpression("1 EQ 1", false);
            // EQ and == both become a single equals sign, which is what the plain = case expects
            // too, so all three spellings of equality produce the same text.
            Assert.AreEqual("1 = 1", result);

            //EQ 2
            result = converter.ConvertExpression("1 == 1", false);
            Assert.AreEqual("1 = 1", result);

            //NE 1
            result = converter.ConvertExpression("1 NE 1", false);
            // NE becomes <>, and <> written directly is kept, so both spellings of inequality
            // match.
            Assert.AreEqual("1 <> 1", result);

            //NE 2
            result = converter.ConvertExpression("2 <> 3", false);
            Assert.AreEqual("2 <> 3", result);

            //LT 
            result = converter.ConvertExpression("tag1 LT tag2", false);
            // The word comparisons LT, GT, LE and GE map to <, >, <= and >=. The symbol forms of
            // <= and >= pass through, so each pair yields the same string.
            Assert.AreEqual("tag1 < tag2", result);

            //GT 
            result = converter.ConvertExpression("tag1 GT tag2", false);
            Assert.AreEqual("tag1 > tag2", result);

            //LE 1
            result = converter.ConvertExpression("tag1 LE tag2", false);
            Assert.AreEqual("tag1 <= tag2", result);

            //LE 2
            result = converter.ConvertExpression("tag1 <= tag2", false);
            Assert.AreEqual("tag1 <= tag2", result);

            //GE 1
            result = converter.ConvertExpression("tag1 GE tag2", false);
            Assert.AreEqual("tag1 >= tag2", result);

            //GE 2
            result = converter.ConvertExpression("tag1 >= tag2", false);
            Assert.AreEqual("tag1 >= tag2", result);

            //Expression with controller name and spaces on the tag
            result = converter.ConvertExpression(@"[Laminator]North_Letoff.Speed_Act >= [Laminator]North_Letoff.Speed_Act2", false);
            Assert.AreEqual("Laminator_North_Letoff_Speed_Act >= Laminator_North_Letoff_Speed_Act2", result);

            //Expression with Optimized address
            result = converter.ConvertExpression(@"{::[PLC1]B21:0/2} >= {::[PLC1]B21:0\2}", false);
            // In optimized addresses a forward slash becomes two underscores and a backslash
            // becomes one, so "B21:0/2" yields "B21_0__2" while "B21:0\2" yields "B21_0_2". The
            // braces and the leading :: are dropped, and the colon becomes an underscore.
            Assert.AreEqual("PLC1_B21_0__2 >= PLC1_B21_0_2", result);
        }
        
        /// <summary>
        ///A test for ConvertExpression
        ///</summary>
        [TestMethod()]
        public void ConvertExpressionTestTag()
        {
            //Simple tag
            result = converter.ConvertExpression("nameTag", false);
            // A plain identifier is returned unchanged.
            Assert.AreEqual("nameTag", result);

            //Two simple tags
            result = converter.ConvertExpression("nameTag + nameTag2", false);
            Assert.AreEqual("nameTag + nameTag2", result);

            //Simple tags with parenthesis
            result = converter.ConvertExpression("(test+test2)", false);
            // Spaces are inserted around binary operators that had none, so "(test+test2)" becomes
            // "(test + test2)", and the parentheses are kept.
            Assert.AreEqual("(test + test2)", result);

            //Two simple tags with parenthesis
            result = converter.ConvertExpression("(test3/test4) + test5", false);
            Assert.AreEqual("(test3 / test4) + test5", result);

            //Complex tag (array and attributions)
            result = converter.ConvertExpression("{[7029]B3[2].3}", false, false);
            // This is the only call that passes a third argument. The braces are removed, and a
            // closing bracket followed by a dot collapses into one underscore: "B3[2].3" yields
            // "B3_2_3".
            Assert.AreEqual("7029_B3_2_3", result);

            //Simple tags, 
            result = converter.ConvertExpression("Tag_test", false);
            Assert.AreEqual("Tag_test", result);
            result = converter.ConvertExpression("Tag_test.test", false);
            // A dot inside a tag name becomes an underscore, and existing underscores are kept.
            Assert.AreEqual("Tag_test_test", result);
            result = converter.ConvertExpression("Tag_test[0].test", false);
            // Around an array index, "[" and "]." each collapse to a single underscore, giving
            // "Tag_test_0_test".
            Assert.AreEqual("Tag_test_0_test", result);

            //Tag containing controller name
            result = converter.ConvertExpression(@"[Laminator]North_Letoff.Speed_Act", false);
            Assert.AreEqual("Laminator_North_Letoff_Speed_Act", result);
            result = converter.ConvertExpression(@"::[Laminator]North_Letoff.Speed_Act", false);
            // A leading :: before the controller name is dropped, so both spellings of the same
            // tag give the same output.
            Assert.AreEqual("Laminator_North_Letoff_Speed_Act", result);

            //Tag containing controller name and using the magic {}
            result = converter.ConvertExpression(@"{::[Laminator]North_Letoff.Speed_Act}", false);
            // Braces around the tag are removed and do not otherwise change the result.
            Assert.AreEqual("Laminator_North_Letoff_Speed_Act", result);

            //Tag created on AB 500
            result = converter.ConvertExpression(@"{Alarms\10_02_1}", false);
            // Inside braces a backslash becomes a single underscore.
            Assert.AreEqual("Alarms_10_02_1", result);

            //Optimized PLC Tag
            result = converter.ConvertExpression(@"{::[PLC1]B21:0/2}", false);
            Assert.AreEqual("PLC1_B21_0__2", result);
            result = converter.ConvertExpression(@"{::[PLC1]B21:0\2}", false);
            Assert.AreEqual("PLC1_B21_0_2", result);
            result = converter.ConvertExpression(@"{PLC1B21:0/2}", false);
            // Without a bracketed controller prefix, the text before the colon is kept as one
            // piece, and no underscore is inserted into "PLC1B21".
            Assert.AreEqual("PLC1B21_0__2", result);

            //Tag with underscores
            result = converter.ConvertExpression(@"{::[PLC]MainConvVFD:I.ActualDir}", false);
            // The colon and the dot both become underscores, so "MainConvVFD:I.ActualDir" yields
            // "MainConvVFD_I_ActualDir".
            Assert.AreEqual("PLC_MainConvVFD_I_ActualDir", result);
        }
        
        /// <summary>
        /// Test for comments
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestComments()
        {
            //Only comment
            result = converter.ConvertExpression("!test comment here", false);
            // Text after ! is treated as a comment, so when it makes up the whole input the result
            // is empty.
            Assert.AreEqual("", result);

            //comment and visible string
            result = converter.ConvertExpression("!test comment here\nvisible", false);
            // The comment ends at the newline. Only the text on the following line survives, and
            // the newline itself is removed.
            Assert.AreEqual("visible", result);
        }
        
        /// <summary>
        /// Test for string converter
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestString()
        {
            // Quoted strings are kept verbatim, inner spaces included, while the EQ between them
            // is still rewritten to =.
            result = converter.ConvertExpression("\"teste string\" EQ \"test string 2\"", false);
            Assert.AreEqual("\"teste string\" = \"test string 2\"", result);

            // A string literal in parentheses keeps its parentheses, and == is rewritten as it is
            // elsewhere.
            result = converter.ConvertExpression("(\"teste string\") == \"teste string\"", false);
            Assert.AreEqual("(\"teste string\") = \"teste string\"", result);
        }
        
        /// <summary>
        /// Test for functions
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestFunctions()
        {
            //ArcCos
            result = converter.ConvertExpression("ARCCOS(10)", false);
            // Function names are mapped from upper case to the target names, for example ARCCOS to
            // ACos.
            Assert.AreEqual("ACos(10)", result);

            //ArcCosD
            result = converter.ConvertExpression("ARCCOSD(tag)", false);
            // Degree variants drop the trailing D and append *Pi()/180 to the argument text inside
            // the call.
            Assert.AreEqual("ACos(tag*Pi()/180)", result);

            //ArcSin
            result = converter.ConvertExpression("ARCSIN(25)", false);
            Assert.AreEqual("ASin(25)", result);

            //ArcSinD
            result = converter.ConvertExpression("ARCSIND(2 + 2)", false);
            // The *Pi()/180 text is appended directly after the converted argument with no extra
            // parentheses, so "2 + 2" becomes "2 + 2*Pi()/180".
            Assert.AreEqual("ASin(2 + 2*Pi()/180)", result);

            //ArcTan
            result = converter.ConvertExpression("ARCTAN(55)", false);
            Assert.AreEqual("ATan(55)", result);

            //ArcTanD
            result = converter.ConvertExpression("ARCTAND(2+2/3)", false);
            // The argument is spaced first and the degree factor is appended after it: "2+2/3"
            // becomes "2 + 2 / 3*Pi()/180".
            Assert.AreEqual("ATan(2 + 2 / 3*Pi()/180)", result);

            //Cos
            result = converter.ConvertExpression("COS(10)", false);
            Assert.AreEqual("Cos(10)", result);

            //CosD
            result = converter.ConvertExpression("COSD(10)", false);
            Assert.AreEqual("Cos(10*Pi()/180)", result);

            //Log
            result = converter.ConvertExpression("LOG(10*5)", false);
            // Function arguments get the same operator spacing as top-level expressions.
            Assert.AreEqual("Log(10 * 5)", result);

            //Log10
            result = converter.ConvertExpression("LOG10(2)", false);
            // LOG10 maps to Log10 as one name, not to Log followed by a number.
            Assert.AreEqual("Log10(2)", result);

            //Sin
            result = converter.ConvertExpression("SIN(10/2*3+2)", false);
            Assert.AreEqual("Sin(10 / 2 * 3 + 2)", result);

            //SinD
            result = converter.ConvertExpression("SIND(10/2*3+2)", false);
            Assert.AreEqual("Sin(10 / 2 * 3 + 2*Pi()/180)", result);

            //SQRT
            result = converter.ConvertExpression("SQRT(10)", false);
            Assert.AreEqual("Sqrt(10)", result);

            //TAN
            result = converter.ConvertExpression("TAN(10)", false);
            Assert.AreEqual("Tan(10)", result);

            //TAND
            result = converter.ConvertExpression("TAND(10)", false);
            Assert.AreEqual("Tan(10*Pi()/180)", result);

            //CURRENTUSERNAME
            result = converter.ConvertExpression("CURRENTUSERNAME()", false);
            // A function with no counterpart comes back as its original text behind the
            // //EXPRESSION_NOT_SUPPORTED: prefix, and the test expects this string rather than an
            // exception.
            Assert.AreEqual("//EXPRESSION_NOT_SUPPORTED: CURRENTUSERNAME()", result);

            //CURRENTUSERHASCODE
            result = converter.ConvertExpression("CURRENTUSERHASCODE()", false);
            Assert.AreEqual("//EXPRESSION_NOT_SUPPORTED: CURRENTUSERHASCODE()", result);

            //CURRENTLANGUAGE
            result = converter.ConvertExpression("CURRENTLANGUAGE()", false);
            Assert.AreEqual("//EXPRESSION_NOT_SUPPORTED: CURRENTLANGUAGE()", result);
        }
        
        /// <summary>
        /// Test for IF
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestIf()
        {
            //IF test
            result = converter.ConvertExpression("if tag1 == tag2 then tag1 = 1 else tag1 = 2", false);
            // An if/then/else becomes a three-argument if(condition, then, else) call. The == in
            // the condition becomes =, and the assignments in the branches keep their single =.
            Assert.AreEqual("if(tag1 = tag2, tag1 = 1, tag1 = 2)", result);

            //IF without commands
            result = converter.ConvertExpression("if 1 then tag1 = 1 else 0", false);
            // Branches need not be assignments; a bare literal 0 is accepted as the else part.
            Assert.AreEqual("if(1, tag1 = 1, 0)", result);
            
            //IF with many kind of tags
            result = converter.ConvertExpression(@"if [Laminator]North_Letoff.Speed_Act == [Laminator]North_Letoff.Speed_Act2 then Tag_test[0].test = 1 else tag1 = 2", false);
            // Tags in each part of the if are flattened exactly as they are when converted on
            // their own.
            Assert.AreEqual("if(Laminator_North_Letoff_Speed_Act = Laminator_North_Letoff_Speed_Act2, Tag_test_0_test = 1, tag1 = 2)", result);
        }
        
        /// <summary>
        /// Test for simple expressions, mixing operators, 
        /// tags and literals
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestSimpleExpressions()
        {
            //Complex expression without functions
            result = converter.ConvertExpression("2 + 2 / 3 * 2 * 4 + (25 / 5)", false);
            // Operator precedence is not touched, so this expression, including its inner
            // parentheses, comes back unchanged.
            Assert.AreEqual("2 + 2 / 3 * 2 * 4 + (25 / 5)", result);

            //Simple expression with a function
            result = converter.ConvertExpression("TAN(44) / 3 * 2 * 4 + (25 / 5)", false);
            Assert.AreEqual("Tan(44) / 3 * 2 * 4 + (25 / 5)", result);

            //Simple expression with a function and modulo
            result = converter.ConvertExpression("TAN(44) mod (2 + 2 / 3 * 2 * 4 + (25 / 5))", false);
            // The lowercase word mod is recognised too. Its left operand is the whole function
            // call, and its right operand is the whole parenthesised group, which keeps its own
            // parentheses inside mod(...,...).
            Assert.AreEqual("mod(Tan(44),(2 + 2 / 3 * 2 * 4 + (25 / 5)))", result);

            //Simple expression with a function and modulo and a tag with a controller name
            result = converter.ConvertExpression(
                @"TAN([Laminator]North_Letoff.Speed_Act) mod (2 + 2 / 3 * [Laminator]North_Letoff.Speed_Act * 4 + (25 / 5))", 
                false);
            // This has the same shape as the previous case, with a tag that has a controller
            // prefix both inside the function call and inside the right operand of mod.
            Assert.AreEqual(
                "mod(Tan(Laminator_North_Letoff_Speed_Act),(2 + 2 / 3 * Laminator_North_Letoff_Speed_Act * 4 + (25 / 5)))", 
                result);
        }
        
        /// <summary>
        /// Test for complex expressions
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestComplexExpressions()
        {
            //Using the IF with multiple parameters in each position and a function
            result = converter.ConvertExpression("if (tag1 == tag2) AND (10 < 25) then tag1 = 1 + 3 else tag1 = 2 / 1", false);
            // A condition made of two parenthesised comparisons joined by AND is kept intact as
            // the first argument of if(...).
            Assert.AreEqual("if((tag1 = tag2) AND (10 < 25), tag1 = 1 + 3, tag1 = 2 / 1)", result);
            result = converter.ConvertExpression("if (tag1 == tag2) AND (10 < COS(25)) then tag1 = (1 + 3 / 2) else tag1 = 1 + SIN(25)", false);
            Assert.AreEqual("if((tag1 = tag2) AND (10 < Cos(25)), tag1 = (1 + 3 / 2), tag1 = 1 + Sin(25))", result);
            result = converter.ConvertExpression("if (tag1 == tag2) AND (10 < COS(25)) then tag1 = (1 + 3 / 2) else tag1 = 1 + 9 / 2 + SIN(COS(10))", false);
            // Nested calls such as SIN(COS(10)) are converted at each level.
            Assert.AreEqual("if((tag1 = tag2) AND (10 < Cos(25)), tag1 = (1 + 3 / 2), tag1 = 1 + 9 / 2 + Sin(Cos(10)))", result);

            //AND and NOT with tags in braces
            result = converter.ConvertExpression("{::[PLC]MainConvVFD:I.Active}  AND  NOT {::[PLC]MainConvVFD:I.ActualDir}", false);
            // The double spaces around AND and NOT shrink to single spaces, and NOT before a
            // braced tag is wrapped as (Not tag).
            Assert.AreEqual("PLC_MainConvVFD_I_Active AND (Not PLC_MainConvVFD_I_ActualDir)", result);
            // This repeats the previous input, so the same converter must return identical text on
            // a second call.
            result = converter.ConvertExpression("{::[PLC]MainConvVFD:I.Active}  AND  NOT {::[PLC]MainConvVFD:I.ActualDir}", false);
            Assert.AreEqual("PLC_MainConvVFD_I_Active AND (Not PLC_MainConvVFD_I_ActualDir)", result);

            //IF with a tag in braces
            result = converter.ConvertExpression("If {[Laminator]Laminator_Roll_Close_CMD} == 1 Then 0 Else 1", false);
            // The keywords If, Then and Else are matched in mixed case, and the output uses
            // lowercase if. The controller name is kept even though the tag name also starts with
            // Laminator, so the text repeats.
            Assert.AreEqual("if(Laminator_Laminator_Roll_Close_CMD = 1, 0, 1)", result);

            //Function with three nested functions
            result = converter.ConvertExpression("COSD(COSD(COSD(10)))", false);
            // Each degree function in a nested chain appends its own *Pi()/180, so three COSD
            // levels give three factors, with the innermost first.
            Assert.AreEqual("Cos(Cos(Cos(10*Pi()/180)*Pi()/180)*Pi()/180)", result);
            result = converter.ConvertExpression("COSD(COSD(COSD([Laminator]North_Letoff.Speed_Act)))", false);
            Assert.AreEqual("Cos(Cos(Cos(Laminator_North_Letoff_Speed_Act*Pi()/180)*Pi()/180)*Pi()/180)", result);
        }
        
        /// <summary>
        /// Test for AnalyzeCaption
        /// </summary>
        [TestMethod()]
        public void AnalyzeCaptionTest()
        {
            // This local converter hides the class field of the same name for the rest of this
            // method.
            GenerateScreenObjects converter = new GenerateScreenObjects();

            //No expression
            result = converter.AnalyzeCaption("Text");
            Assert.AreEqual(@"Text", result);

            //Only one expression, integer
            result = converter.AnalyzeCaption("/*N:5 taginteger NOFILL DP:0*/");
            // An N placeholder becomes a braced Format call. DP:0 yields the "%.0f" format, while
            // the width 5 and NOFILL do not appear in the output.
            Assert.AreEqual("{Format(\"%.0f\",taginteger)}", result);

            //Only one expression, literal integer
            result = converter.AnalyzeCaption("/*LN:5 10 NOFILL DP:0*/");
            // LN takes a literal number in place of a tag and gets the same Format wrapping.
            Assert.AreEqual("{Format(\"%.0f\",10)}", result);

            //Only one expression, string
            result = converter.AnalyzeCaption("/*S:0 tagstring*/");
            // S wraps the tag name in braces without any Format call.
            Assert.AreEqual("{tagstring}", result);

            //Only one expression, literal string
            result = converter.AnalyzeCaption("/*LS:0 string*/");
            // LS wraps the literal text in double quotes inside the braces.
            Assert.AreEqual("{\"string\"}", result);

            //Only one expression, date and time
            result = converter.AnalyzeCaption("/*SDT*/");
            // SDT expands to a date and a time built from the clock functions, joined by a string
            // holding one space.
            Assert.AreEqual("{ClockGetDate(GetClock()) + \" \" + ClockGetTime(GetClock(),GetTimeZone())}", result);

            //3 expressions
            result = converter.AnalyzeCaption("/*SDT*/ /*LS:0 string*/ /*S:0 tagstring*/");
            // Each placeholder in a caption is replaced in place, and the spaces between them are
            // kept.
            Assert.AreEqual("{ClockGetDate(GetClock()) + \" \" + ClockGetTime(GetClock(),GetTimeZone())} {\"string\"} {tagstring}", result);

            //1 expression on platform manager
            result = converter.AnalyzeCaption("/*N:2 ::[CasePacker]Program:UpdateScreens.PresentFirstShift.DownTimeMinutes ZEROFILL DP:0*/");
            // The tag inside a placeholder is flattened as in ConvertExpression: the :: is
            // dropped, and the brackets, colon and dots become underscores. ZEROFILL with DP:0
            // gives the same Format text as NOFILL.
            Assert.AreEqual("{Format(\"%.0f\",CasePacker_Program_UpdateScreens_PresentFirstShift_DownTimeMinutes)}", result);

            //Simple expression and expression with line feed at the start
            result = converter.AnalyzeCaption("1st Shift&#xA;&#xA;/*N:2 TimeMinutes ZEROFILL DP:0*/:/*N:2 TimeSeconds ZEROFILL DP:0*/");
            // The "&#xA;" entities and the ":" between placeholders are kept as literal text and
            // are not decoded.
            Assert.AreEqual("1st Shift&#xA;&#xA;{Format(\"%.0f\",TimeMinutes)}:{Format(\"%.0f\",TimeSeconds)}", result);
        }
    }
}
