/*
 * Tests the static PlusCodeRuleManager. A rule line reads pattern="values"="text", with the values
 * separated by ';'. A pattern matches exactly, '?' stands for one character, a leading '*' for any
 * prefix, and a trailing '*' for any suffix. Dispose clears the rules after each test.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace TigerLoaderCoreUtils.Tests
{
    public class PlusCodeRuleTests : IDisposable
    {
        public void Dispose()
        {
            PlusCodeRuleManager.Reset();
        }

        [Fact]
        public void GetPlusCodeRuleValuesMatchesExactQuestionMarkAndAsteriskRules()
        {
            PlusCodeRuleManager.ParsePlusCodeRules(new List<string> { "AB=\"A=1;B=2\"=\"Exact\"", "C?=\"Q=1\"=\"Question\"",
                "*YZ=\"S=1\"=\"Start\"", "DE*=\"E=1\"=\"End\"" });

            // The value "A=1;B=2" is split at ';' into two values.
            Assert.Equal(new[] { "A=1", "B=2" }, PlusCodeRuleManager.GetPlusCodeRuleValues("AB"));
            // "C?" matches "CX" because '?' takes the single character X.
            Assert.Equal(new[] { "Q=1" }, PlusCodeRuleManager.GetPlusCodeRuleValues("CX"));
            // "*YZ" matches "XYZ" because the leading '*' takes the prefix X.
            Assert.Equal(new[] { "S=1" }, PlusCodeRuleManager.GetPlusCodeRuleValues("XYZ"));
            Assert.Equal(new[] { "E=1" }, PlusCodeRuleManager.GetPlusCodeRuleValues("DEF"));
            // A plus code that no rule matches gives an empty result and no exception.
            Assert.Empty(PlusCodeRuleManager.GetPlusCodeRuleValues("QQ"));
            // A plus code shorter than the fixed part of a '*' rule does not match.
            Assert.Empty(PlusCodeRuleManager.GetPlusCodeRuleValues("Z"));
            // "D" is shorter than "DE", the fixed part of "DE*".
            Assert.Empty(PlusCodeRuleManager.GetPlusCodeRuleValues("D"));
        }

        [Fact]
        public void QuestionMarkInHybridRuleStandsForOneCharacter()
        {
            PlusCodeRuleManager.ParsePlusCodeRules(new List<string> { "*Z?=\"LD0.Z=3\"=\"Hybrid\"", "A?B*=\"LD0.A=1\"=\"End\"" });

            // "*Z?" matches XZY: '*' takes X, then Z, then '?' takes Y. XYZ fails because no
            // character follows its Z.
            Assert.Equal(new[] { "LD0.Z=3" }, PlusCodeRuleManager.GetPlusCodeRuleValues("XZY"));
            Assert.Empty(PlusCodeRuleManager.GetPlusCodeRuleValues("XYZ"));
            // A plus code shorter than the fixed part of the rule does not match.
            Assert.Empty(PlusCodeRuleManager.GetPlusCodeRuleValues("AX"));
            // "AX" is shorter than "A?B", the fixed part of "A?B*".
            Assert.Empty(PlusCodeRuleManager.GetPlusCodeRuleValues("Z"));
        }

        [Fact]
        public void RulesAreKeptAsParsedAndFaultsAreRejected()
        {
            string line = "AB=\"A=1;B=2\"=\"Exact\"";
            PlusCodeRuleManager.ParsePlusCodeRules(new List<string> { line });

            // GetPlusCoreRule looks a rule up by its exact pattern and keeps the parsed line word
            // for word.
            Assert.Equal(line, PlusCodeRuleManager.GetPlusCoreRule("AB").PlusCodeRuleLine);
            Exception unknown = Assert.Throws<Exception>(() => PlusCodeRuleManager.GetPlusCoreRule("CD"));
            Assert.Contains("There is no plus code rule for plus code CD", unknown.Message);
            // A rule line with no '=' at all is rejected while parsing.
            Exception noEquals = Assert.Throws<Exception>(() => PlusCodeRuleManager.ParsePlusCodeRules(new List<string> { "AB" }));
            Assert.Contains("Equal character not found.", noEquals.Message);
        }
    }
}
