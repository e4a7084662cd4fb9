/*
 * Tests the security proxy that ContractHelper resolves once Init has added the test assembly's
 * folder to the factory's resolve paths; Cleanup disposes it after each test. Each test asks it
 * for user tokens and then maps those tokens back to user records. The checks rely on tokens being
 * integer strings, on a user name giving the same token whatever its case, and on the machine name
 * changing which token a name gets.
 */
using System;
using System.IO;
using ElleLix.Visualization.Graphics.MAContractsLib;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using ElleLix.Visualization.Graphics.ModelProxyLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace SecurityProxyLib.Tests
{
    /// <summary>
    /// The security proxy as the model proxy service creates it (ContractHelper). Under Mono the directory gives no
    /// user SID (its WinNT provider is missing), so every user gets the access level the code gives a user without
    /// one: 0.
    /// </summary>
    [TestClass]
    public class SecurityProxyModelTests
    {
        /// <summary>
        /// A new proxy for each test: Init creates it and Cleanup disposes it.
        /// </summary>
        private ISecurityProxy proxy;

        [TestInitialize]
        public void Init()
        {
            // The test assembly's own folder is added before CreateInstance so the factory can
            // look there when it resolves ISecurityProxy.
            ServiceFactoryImplement.AddResolvePath(Path.GetDirectoryName(typeof(SecurityProxyModelTests).Assembly.Location));
            this.proxy = ContractHelper.CreateInstance<ISecurityProxy>();
        }

        [TestCleanup]
        public void Cleanup() => this.proxy.Dispose();

        [TestMethod]
        public void GivesEachUserOneToken()
        {
            string operatorToken = this.proxy.GetUserToken("operator");
            // A null second argument and a password still yield a token, which is compared only
            // with the operator's.
            string engineerToken = this.proxy.GetUserToken("engineer", null, "secret");

            // Tokens must parse as integers; AnUnknownTokenHasNoUser relies on this when it flips
            // a bit of one.
            Assert.IsTrue(int.TryParse(operatorToken, out _));
            Assert.AreNotEqual(operatorToken, engineerToken);
            // Name lookup ignores case: "OPERATOR" gets the same token as "operator".
            Assert.AreEqual(operatorToken, this.proxy.GetUserToken("OPERATOR"));
            // Passing the machine name as the second argument makes a different user, so the token
            // differs.
            Assert.AreNotEqual(operatorToken, this.proxy.GetUserToken("operator", Environment.MachineName));
        }

        [TestMethod]
        public void GivesTheUserOfAToken()
        {
            UserInfo engineer = this.proxy.GetUserTokenAndInfo("engineer");
            UserInfo op = this.proxy.GetUserTokenAndInfo("operator");

            Assert.AreEqual(this.proxy.GetUserToken("engineer"), engineer.Token);
            Assert.AreEqual("engineer", this.proxy.GetUserInfo(engineer.Token).UserName);
            Assert.AreEqual("operator", this.proxy.GetUserLogOnInfo(op.Token).UserName);
            // The user record carries an access level, and the group name is empty rather than
            // null.
            Assert.AreEqual(0, this.proxy.GetUserInfo(op.Token).AccessLevel);
            Assert.AreEqual(string.Empty, op.GroupName);
        }

        [TestMethod]
        public void AnUnknownTokenHasNoUser()
        {
            // A random name keeps this user apart from the other tests' users, and it still gets a
            // token.
            string token = this.proxy.GetUserToken("nobody" + Guid.NewGuid().ToString("N"));

            // Flipping the lowest bit gives a different integer, e.g. 42 becomes 43, for which the
            // test expects no user.
            Assert.IsNull(this.proxy.GetUserInfo((int.Parse(token) ^ 1).ToString()));
            Assert.IsNull(this.proxy.GetUserLogOnInfo("not a token"));
            // The real token still resolves, so the nulls above come from the tokens and not from
            // the user.
            Assert.IsNotNull(this.proxy.GetUserInfo(token));
        }
    }
}
