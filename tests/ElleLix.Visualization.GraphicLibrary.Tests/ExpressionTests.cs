/*
 * Compiles expression texts with the client script compiler in the animation context and checks
 * how each text is classified, which constant texts are folded into a value at compile time, and
 * how many distinct references are collected. The second test subscribes a compiled reference
 * through a data subscription manager and writes by the data source ID that subscribing assigned.
 * It then checks that the expression's value, validity and quality follow those writes until the
 * expression is unregistered.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// What compiling an expression text finds, and the value worked out from its references.
    /// </summary>
    [TestClass]
    public class ExpressionTests
    {
        /// <summary>
        /// Sets the expected type before the text so that compiling can classify the text under it.
        /// The compiler's message goes into the assertion, so a failed compile shows why. Each call
        /// builds a new expression, so repeated calls on one text are separate compilations.
        /// </summary>
        private static aaExpression Compiled(string text, aaExpressionType expected = aaExpressionType.Expression)
        {
            var expression = new aaExpression { ExpectedExpressionType = expected, ExpressionString = text };
            string message;
            Assert.IsTrue(expression.Compile(new aaExpressionClientScriptCompiler(), null, aaCompileContext.Animation, false, null, out message), message);
            return expression;
        }

        [TestMethod]
        public void CompileTellsConstantsReferencesAndExpressionsApart()
        {
            Assert.AreEqual(aaExpressionType.Constant, Compiled("12.5").ExpressionType);
            Assert.AreEqual(12.5, Compiled("12.5").m_expressionValue.Double);
            // A quoted string with doubled quotes inside; the next line expects each doubled pair
            // to become a single quote in the value.
            Assert.AreEqual(aaExpressionType.ConstString, Compiled("\"say \"\"hi\"\"\"").ExpressionType);
            Assert.AreEqual("say \"hi\"", Compiled("\"say \"\"hi\"\"\"").m_expressionValue.String);
            Assert.AreEqual(aaExpressionType.Reference, Compiled("Tank1.Level").ExpressionType);
            // The same reference text becomes a Tag when Tag is expected and a constant string
            // when Text is expected, so the expected type decides how a bare name is read.
            Assert.AreEqual(aaExpressionType.Tag, Compiled("Tank1.Level", aaExpressionType.Tag).ExpressionType);
            Assert.AreEqual(aaExpressionType.ConstString, Compiled("Tank1.Level", aaExpressionType.Text).ExpressionType);

            aaExpression both = Compiled("(A.Level + a.level) * 2 > B.Max and not C.Off");
            Assert.AreEqual(aaExpressionType.Expression, both.ExpressionType);
            // Three references, not four: A.Level and a.level count as one, so references match
            // without regard to case, and B.Max and C.Off make up the rest.
            Assert.AreEqual(3, both.ReferenceDataList.Count);

            // Evaluated as 2 + (3 * 4) = 14, which is true, so the or with false stays true;
            // multiplication binds before addition and addition before the comparison.
            aaExpression constant = Compiled("2 + 3 * 4 = 14 or false");
            Assert.IsFalse(constant.HasExternalDataSources);
            Assert.IsTrue(constant.m_expressionValue.Boolean);
            Assert.AreEqual(2, Compiled("7 mod 5").m_expressionValue.Integer);
            // 7 / 2 gives 3.5 rather than 3, so dividing integers yields a double, while mod keeps
            // an integer (7 mod 5 = 2).
            Assert.AreEqual(3.5, Compiled("7 / 2").m_expressionValue.Double);
            // Adding a number to a string concatenates from left to right: "a" + "b" gives "ab",
            // and + 1 then gives "ab1".
            Assert.AreEqual("ab1", Compiled("\"a\" + \"b\" + 1").m_expressionValue.String);
        }

        [TestMethod]
        public void ValueFollowsTheDataSourcesAndTheirQuality()
        {
            aaExpression expression = Compiled("Tank1.Level * 2");
            var manager = new aaDataSubscriptionManager();
            // Subscribing gives the reference a data source ID, which the next line reads from the
            // first reference and WriteData then targets.
            manager.SubscribeExpression(expression, null, null, null, string.Empty);
            int id = ((aaDataSource)expression.ReferenceDataList[0]).m_dataSourceID;

            // Before any write the data source has no value yet, so validation fails.
            Assert.IsFalse(expression.ValidateDataSources(aaAnimationType.ValueDisplay, false));
            Assert.IsTrue(manager.WriteData(id, new aaData(21), new aaQuality()));
            // The expression doubles the 21 written to Tank1.Level, giving 42.
            Assert.AreEqual(42, expression.m_expressionValue.Integer);
            Assert.IsTrue(expression.ValidateDataSources(aaAnimationType.ValueDisplay, false));

            // The same value with bad quality makes validation fail and GetQuality report bad, so
            // quality is tracked apart from the value.
            manager.WriteData(id, new aaData(21), new aaQuality(OpcQualityMask.Bad));
            Assert.IsFalse(expression.ValidateDataSources(aaAnimationType.ValueDisplay, false));
            var quality = new aaQuality();
            expression.GetQuality(ref quality);
            Assert.IsTrue(quality.IsBad);

            // After unregistering, writes no longer reach the expression, and it keeps its last
            // value of 42.
            manager.UnregisterExpression(expression);
            manager.WriteData(id, new aaData(5), new aaQuality());
            Assert.AreEqual(42, expression.m_expressionValue.Integer);
        }
    }
}
