using Microsoft.VisualStudio.TestTools.UnitTesting;
using FTConverter;
using FTConverter.ObjectsScreen;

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
        /// Holds only the most recent conversion output, and each assertion reads it right after
        /// the call that set it, so no value carries meaning from one case to the next.
        /// </summary>
        string result = "";
        /// <summary>
        /// One instance serves every ConvertExpression call within a test method;
        /// AnalyzeCaptionTest creates its own instance instead.
        /// </summary>
        GenerateScreenObjects converter = new GenerateScreenObjects();

        /// <summary>
        ///A test for ConvertExpression
        ///</summary>
        [TestMethod()]
        public void ConvertExpressionTestOneCharOp()
        {
            // Empty input is expected to come back as an empty result, not to throw.
            result = converter.ConvertExpression("", false, false);
            Assert.AreEqual<string>("", result);

            result = converter.ConvertExpression("1", false, false);
            Assert.AreEqual<string>("1", result);

            // Binary operators already in the target form pass through with their spacing
            // unchanged, as in the next several cases.
            result = converter.ConvertExpression("1 + 1", false, false);
            Assert.AreEqual<string>("1 + 1", result);

            result = converter.ConvertExpression("1 - 1", false, false);
            Assert.AreEqual<string>("1 - 1", result);

            result = converter.ConvertExpression("1 * 1", false, false);
            Assert.AreEqual<string>("1 * 1", result);

            result = converter.ConvertExpression("1 / 1", false, false);
            Assert.AreEqual<string>("1 / 1", result);

            // Unary tilde is joined to its operand and the whole is wrapped in parentheses, so "~
            // 1" becomes "(~1)".
            result = converter.ConvertExpression("~ 1", false, false);
            Assert.AreEqual<string>("(~1)", result);

            // Percent has no infix form in the output: "1 % 1" becomes the call mod(1,1), with no
            // space after the comma.
            result = converter.ConvertExpression("1 % 1", false, false);
            Assert.AreEqual<string>("mod(1,1)", result);

            result = converter.ConvertExpression("1 | 1", false, false);
            Assert.AreEqual<string>("1 | 1", result);

            result = converter.ConvertExpression("1 & 1", false, false);
            Assert.AreEqual<string>("1 & 1", result);

            result = converter.ConvertExpression("1 ^ 1", false, false);
            Assert.AreEqual<string>("1 ^ 1", result);

            result = converter.ConvertExpression("1 < 1", false, false);
            Assert.AreEqual<string>("1 < 1", result);

            result = converter.ConvertExpression("1 > 1", false, false);
            Assert.AreEqual<string>("1 > 1", result);

            result = converter.ConvertExpression("1 = 1", false, false);
            Assert.AreEqual<string>("1 = 1", result);

            // A lone question mark is not rejected; it comes back as-is.
            result = converter.ConvertExpression("?", false, false);
            Assert.AreEqual<string>("?", result);

            result = converter.ConvertExpression("(11)", false, false);
            Assert.AreEqual<string>("(11)", result);

            // NOT on a parenthesised group becomes "(Not ...)" around the kept inner parentheses,
            // giving two layers.
            result = converter.ConvertExpression("NOT(tag1 < tag2)", false, false);
            Assert.AreEqual<string>("(Not (tag1 < tag2))", result);
        }

        /// <summary>
        ///A test for ConvertExpression
        ///</summary>
        [TestMethod()]
        public void ConvertExpressionTestTwoCharOp()
        {
            // NOT becomes the mixed-case Not wrapped in its own parentheses, even with a plain
            // operand.
            result = converter.ConvertExpression("NOT 1", false, false);
            Assert.AreEqual<string>("(Not 1)", result);

            result = converter.ConvertExpression("1 MOD 1", false, false);
            Assert.AreEqual<string>("mod(1,1)", result);

            // Double asterisk, like MOD, turns into a two-argument call: "1 ** 1" becomes
            // pow(1,1).
            result = converter.ConvertExpression("1 ** 1", false, false);
            Assert.AreEqual<string>("pow(1,1)", result);

            result = converter.ConvertExpression("1 AND 1", false, false);
            Assert.AreEqual<string>("1 AND 1", result);

            // AND and && both yield the word AND, just as OR and || both yield OR below.
            result = converter.ConvertExpression("1 && 1", false, false);
            Assert.AreEqual<string>("1 AND 1", result);

            result = converter.ConvertExpression("1 >> 1", false, false);
            Assert.AreEqual<string>("1 >> 1", result);

            result = converter.ConvertExpression("1 << 1", false, false);
            Assert.AreEqual<string>("1 << 1", result);

            result = converter.ConvertExpression("1 OR 1", false, false);
            Assert.AreEqual<string>("1 OR 1", result);

            result = converter.ConvertExpression("1 || 1", false, false);
            Assert.AreEqual<string>("1 OR 1", result);

            // EQ, == and = all produce a single =; NE produces <>, and an existing <> is kept.
            result = converter.ConvertExpression("1 EQ 1", false, false);
            Assert.AreEqual<string>("1 = 1", result);

            result = converter.ConvertExpression("1 == 1", false, false);
            Assert.AreEqual<string>("1 = 1", result);

            result = converter.ConvertExpression("1 NE 1", false, false);
            Assert.AreEqual<string>("1 <> 1", result);

            result = converter.ConvertExpression("2 <> 3", false, false);
            Assert.AreEqual<string>("2 <> 3", result);

            // The letter comparisons LT, GT, LE and GE become <, >, <= and >=, while the symbolic
            // forms already in that shape stay the same.
            result = converter.ConvertExpression("tag1 LT tag2", false, false);
            Assert.AreEqual<string>("tag1 < tag2", result);

            result = converter.ConvertExpression("tag1 GT tag2", false, false);
            Assert.AreEqual<string>("tag1 > tag2", result);

            result = converter.ConvertExpression("tag1 LE tag2", false, false);
            Assert.AreEqual<string>("tag1 <= tag2", result);

            result = converter.ConvertExpression("tag1 <= tag2", false, false);
            Assert.AreEqual<string>("tag1 <= tag2", result);

            result = converter.ConvertExpression("tag1 GE tag2", false, false);
            Assert.AreEqual<string>("tag1 >= tag2", result);

            result = converter.ConvertExpression("tag1 >= tag2", false, false);
            Assert.AreEqual<string>("tag1 >= tag2", result);
        }

        /// <summary>
        ///A test for ConvertExpression
        ///</summary>
        [TestMethod()]
        public void ConvertExpressionTestTag()
        {
            // Plain identifiers, alone or combined, pass through unchanged.
            result = converter.ConvertExpression("nameTag", false, false);
            Assert.AreEqual<string>("nameTag", result);

            result = converter.ConvertExpression("nameTag + nameTag2", false, false);
            Assert.AreEqual<string>("nameTag + nameTag2", result);

            // Spacing is normalised rather than copied: "(test+test2)" gains a space on each side
            // of the plus.
            result = converter.ConvertExpression("(test+test2)", false, false);
            Assert.AreEqual<string>("(test + test2)", result);

            result = converter.ConvertExpression("(test3/test4) + test5", false, false);
            Assert.AreEqual<string>("(test3 / test4) + test5", result);

            // Braces are dropped and the bracketed path is flattened into one identifier:
            // [7029]B3[2].3 becomes 7029_B3_2_3. The underscores around the 2 come from its
            // brackets, since the dot itself is dropped, as the next case shows.
            result = converter.ConvertExpression("{[7029]B3[2].3}", false, false);
            Assert.AreEqual<string>("7029_B3_2_3", result);

            result = converter.ConvertExpression("Tag_test", false, false);
            Assert.AreEqual<string>("Tag_test", result);

            // A leading bracket group becomes a prefix joined by an underscore, and the dot is
            // removed with no separator, so North_Letoff.Speed_Act ends as North_LetoffSpeed_Act.
            result = converter.ConvertExpression("[Laminator]North_Letoff.Speed_Act", false, false);
            Assert.AreEqual<string>("Laminator_North_LetoffSpeed_Act", result);

            // A leading :: and an enclosing pair of braces are both stripped, so these three
            // spellings give the same identifier.
            result = converter.ConvertExpression("::[Laminator]North_Letoff.Speed_Act", false, false);
            Assert.AreEqual<string>("Laminator_North_LetoffSpeed_Act", result);

            result = converter.ConvertExpression("{::[Laminator]North_Letoff.Speed_Act}", false, false);
            Assert.AreEqual<string>("Laminator_North_LetoffSpeed_Act", result);

            // A backslash inside braces becomes an underscore; the doubled backslash is only C#
            // escaping for one character.
            result = converter.ConvertExpression("{Alarms\\10_02_1}", false, false);
            Assert.AreEqual<string>("Alarms_10_02_1", result);

        }

        /// <summary>
        ///A test for ConvertExpression
        ///</summary>
        [TestMethod()]
        public void ConvertExpressionTestComments()
        {
            // Text from ! to the end of the line is discarded, so a comment-only input yields
            // nothing and a following line survives on its own.
            result = converter.ConvertExpression("!test comment here", false, false);
            Assert.AreEqual<string>("", result);

            result = converter.ConvertExpression("!test comment here\nvisible", false, false);
            Assert.AreEqual<string>("visible", result);
        }

        /// <summary>
        ///A test for ConvertExpression
        ///</summary>
        [TestMethod()]
        public void ConvertExpressionTestString()
        {
            // Quoted literals are kept verbatim, inner spaces included, while operators outside
            // them are still converted.
            result = converter.ConvertExpression("\"teste string\" EQ \"test string 2\"", false, false);
            Assert.AreEqual<string>("\"teste string\" = \"test string 2\"", result);

            result = converter.ConvertExpression("(\"teste string\") == \"teste string\"", false, false);
            Assert.AreEqual<string>("(\"teste string\") = \"teste string\"", result);
        }

        /// <summary>
        ///A test for ConvertExpression
        ///</summary>
        [TestMethod()]
        public void ConvertExpressionTestFunctions()
        {
            // Function names are remapped to mixed-case names; each variant ending in D also
            // appends *Pi()/180 inside the call.
            result = converter.ConvertExpression("ARCCOS(10)", false, false);
            Assert.AreEqual<string>("ACos(10)", result);

            result = converter.ConvertExpression("ARCCOSD(tag)", false, false);
            Assert.AreEqual<string>("ACos(tag*Pi()/180)", result);

            result = converter.ConvertExpression("ARCSIN(25)", false, false);
            Assert.AreEqual<string>("ASin(25)", result);

            result = converter.ConvertExpression("ARCSIND(2 + 2)", false, false);
            Assert.AreEqual<string>("ASin(2 + 2*Pi()/180)", result);

            result = converter.ConvertExpression("ARCTAN(55)", false, false);
            Assert.AreEqual<string>("ATan(55)", result);

            // The factor is placed right after the converted argument text with no added brackets,
            // and the argument is re-spaced, so "2+2/3" inside ARCTAND becomes "2 + 2 /
            // 3*Pi()/180".
            result = converter.ConvertExpression("ARCTAND(2+2/3)", false, false);
            Assert.AreEqual<string>("ATan(2 + 2 / 3*Pi()/180)", result);

            result = converter.ConvertExpression("COS(10)", false, false);
            Assert.AreEqual<string>("Cos(10)", result);

            result = converter.ConvertExpression("COSD(10)", false, false);
            Assert.AreEqual<string>("Cos(10*Pi()/180)", result);

            result = converter.ConvertExpression("LOG(10*5)", false, false);
            Assert.AreEqual<string>("Log(10 * 5)", result);

            result = converter.ConvertExpression("LOG10(2)", false, false);
            Assert.AreEqual<string>("Log10(2)", result);

            result = converter.ConvertExpression("SIN(10/2*3+2)", false, false);
            Assert.AreEqual<string>("Sin(10 / 2 * 3 + 2)", result);

            result = converter.ConvertExpression("SIND(10/2*3+2)", false, false);
            Assert.AreEqual<string>("Sin(10 / 2 * 3 + 2*Pi()/180)", result);

            result = converter.ConvertExpression("SQRT(10)", false, false);
            Assert.AreEqual<string>("Sqrt(10)", result);

            result = converter.ConvertExpression("TAN(10)", false, false);
            Assert.AreEqual<string>("Tan(10)", result);

            result = converter.ConvertExpression("TAND(10)", false, false);
            Assert.AreEqual<string>("Tan(10*Pi()/180)", result);

            // Functions with no mapping are not converted; the whole input is returned after a
            // //EXPRESSION_NOT_SUPPORTED: prefix.
            result = converter.ConvertExpression("CURRENTUSERNAME()", false, false);
            Assert.AreEqual<string>("//EXPRESSION_NOT_SUPPORTED: CURRENTUSERNAME()", result);

            result = converter.ConvertExpression("CURRENTUSERHASCODE()", false, false);
            Assert.AreEqual<string>("//EXPRESSION_NOT_SUPPORTED: CURRENTUSERHASCODE()", result);

            result = converter.ConvertExpression("CURRENTLANGUAGE()", false, false);
            Assert.AreEqual<string>("//EXPRESSION_NOT_SUPPORTED: CURRENTLANGUAGE()", result);
        }

        /// <summary>
        ///A test for ConvertExpression
        ///</summary>
        [TestMethod()]
        public void ConvertExpressionTestIf()
        {
            // If/then/else becomes a three-argument if(condition, then, else) call with operators
            // converted inside each part; the = in the branches stays =.
            result = converter.ConvertExpression("if tag1 == tag2 then tag1 = 1 else tag1 = 2", false, false);
            Assert.AreEqual<string>("if(tag1 = tag2, tag1 = 1, tag1 = 2)", result);

            // A bare literal is accepted both as the condition and as the else value.
            result = converter.ConvertExpression("if 1 then tag1 = 1 else 0", false, false);
            Assert.AreEqual<string>("if(1, tag1 = 1, 0)", result);
        }

        

        /// <summary>
        /// Precedence is never made explicit here: no parentheses are added, and existing ones are
        /// kept.
        /// </summary>
        [TestMethod()]
        public void ConvertExpressionTestSimpleExpressions()
        {
            result = converter.ConvertExpression("2 + 2 / 3 * 2 * 4 + (25 / 5)", false, false);
            Assert.AreEqual<string>("2 + 2 / 3 * 2 * 4 + (25 / 5)", result);

            result = converter.ConvertExpression("TAN(44) / 3 * 2 * 4 + (25 / 5)", false, false);
            Assert.AreEqual<string>("Tan(44) / 3 * 2 * 4 + (25 / 5)", result);

            // Lowercase mod is recognised too, and a whole parenthesised group on its right is
            // copied intact as the second argument of mod().
            result = converter.ConvertExpression("TAN(44) mod (2 + 2 / 3 * 2 * 4 + (25 / 5))", false, false);
            Assert.AreEqual<string>("mod(Tan(44),(2 + 2 / 3 * 2 * 4 + (25 / 5)))", result);
        }

        [TestMethod()]
        public void ConvertExpressionTestComplexExpressions()
        {
            // Parenthesised conditions joined by AND stay together as the first if() argument, and
            // the else branch runs to the end of the input.
            result = converter.ConvertExpression("if (tag1 == tag2) AND (10 < 25) then tag1 = 1 + 3 else tag1 = 2 / 1", false, false);
            Assert.AreEqual<string>("if((tag1 = tag2) AND (10 < 25), tag1 = 1 + 3, tag1 = 2 / 1)", result);

            result = converter.ConvertExpression("if (tag1 == tag2) AND (10 < COS(25)) then tag1 = (1 + 3 / 2) else tag1 = 1 + SIN(25)", false, false);
            Assert.AreEqual<string>("if((tag1 = tag2) AND (10 < Cos(25)), tag1 = (1 + 3 / 2), tag1 = 1 + Sin(25))", result);

            // Nested calls are converted at every level, here SIN(COS(10)) inside the else branch.
            result = converter.ConvertExpression("if (tag1 == tag2) AND (10 < COS(25)) then tag1 = (1 + 3 / 2) else tag1 = 1 + 9 / 2 + SIN(COS(10))", false, false);
            Assert.AreEqual<string>("if((tag1 = tag2) AND (10 < Cos(25)), tag1 = (1 + 3 / 2), tag1 = 1 + 9 / 2 + Sin(Cos(10)))", result);

            // A colon inside a tag path is dropped like the dot, so MainConvVFD:I.Active becomes
            // MainConvVFDIActive, and the double spaces around AND collapse to one.
            result = converter.ConvertExpression("{::[PLC]MainConvVFD:I.Active}  AND  NOT {::[PLC]MainConvVFD:I.ActualDir}", false, false);
            Assert.AreEqual<string>("PLC_MainConvVFDIActive AND (Not PLC_MainConvVFDIActualDir)", result);

            result = converter.ConvertExpression("{::[PLC]MainConvVFD:I.Active}  AND  NOT {::[PLC]MainConvVFD:I.ActualDir}", false, false);
            Assert.AreEqual<string>("PLC_MainConvVFDIActive AND (Not PLC_MainConvVFDIActualDir)", result);

            // Mixed-case If/Then/Else is accepted, and underscores inside a braced tag name are
            // kept after the bracket prefix.
            result = converter.ConvertExpression("If {[Laminator]Laminator_Roll_Close_CMD} == 1 Then 0 Else 1", false, false);
            Assert.AreEqual<string>("if(Laminator_Laminator_Roll_Close_CMD = 1, 0, 1)", result);

            // Each nested degree function appends its own *Pi()/180 after its argument, so three
            // levels give three factors.
            result = converter.ConvertExpression("COSD(COSD(COSD(10)))", false, false);
            Assert.AreEqual<string>("Cos(Cos(Cos(10*Pi()/180)*Pi()/180)*Pi()/180)", result);


        }

        /// <summary>
        ///A test for AnalyzeCaption
        ///</summary>
        [TestMethod()]
        public void AnalyzeCaptionTest()
        {
            // This test uses its own instance but still writes into the shared result field.
            GenerateScreenObjects objs = new GenerateScreenObjects();

            result = objs.AnalyzeCaption("Text");
            Assert.AreEqual<string>("Text", result);

            // An N: marker becomes a Format call with "%.0f" and the tag as its argument; the 5
            // and NOFILL tokens leave no trace in the expected text.
            result = objs.AnalyzeCaption("/*N:5 taginteger NOFILL DP:0*/");
            Assert.AreEqual<string>("{Format(\"%.0f\",taginteger)}", result);

            // LN: takes a literal number in place of a tag and produces the same Format call.
            result = objs.AnalyzeCaption("/*LN:5 10 NOFILL DP:0*/");
            Assert.AreEqual<string>("{Format(\"%.0f\",10)}", result);

            // S: inserts the tag name in braces as-is.
            result = objs.AnalyzeCaption("/*S:0 tagstring*/");
            Assert.AreEqual<string>("{tagstring}", result);

            // LS: wraps its text in double quotes inside the braces, making it a string literal
            // rather than a tag.
            result = objs.AnalyzeCaption("/*LS:0 string*/");
            Assert.AreEqual<string>("{\"string\"}", result);

            // SDT expands to a fixed expression that joins the clock date and time with a space.
            result = objs.AnalyzeCaption("/*SDT*/");
            Assert.AreEqual<string>("{ClockGetDate(GetClock()) + \" \" + ClockGetTime(GetClock(),GetTimeZone())}", result);

            // Several markers in one caption are each replaced in place, and the spaces between
            // them are copied unchanged.
            result = objs.AnalyzeCaption("/*SDT*/ /*LS:0 string*/ /*S:0 tagstring*/");
            Assert.AreEqual<string>("{ClockGetDate(GetClock()) + \" \" + ClockGetTime(GetClock(),GetTimeZone())} {\"string\"} {tagstring}", result);

            // Tag paths inside markers are flattened by the same rules as the ConvertExpression
            // cases: the leading :: and brackets go, the colon and dots are dropped, and the
            // bracket group is joined by an underscore.
            result = objs.AnalyzeCaption("/*N:2 ::[CasePacker]Program:UpdateScreens.PresentFirstShift.DownTimeMinutes ZEROFILL DP:0*/");
            Assert.AreEqual<string>("{Format(\"%.0f\",CasePacker_ProgramUpdateScreensPresentFirstShiftDownTimeMinutes)}", result);

            // Escaped entities such as "&#xA;" and literal characters between fields, such as ":",
            // are passed through untouched.
            result = objs.AnalyzeCaption("1st Shift&#xA;&#xA;/*N:2 TimeMinutes ZEROFILL DP:0*/:/*N:2 TimeSeconds ZEROFILL DP:0*/");
            // Both ZEROFILL fields still map to "%.0f", so the expected output does not pad them
            // to width 2.
            Assert.AreEqual<string>("1st Shift&#xA;&#xA;{Format(\"%.0f\",TimeMinutes)}:{Format(\"%.0f\",TimeSeconds)}", result);
        }



    }
}
