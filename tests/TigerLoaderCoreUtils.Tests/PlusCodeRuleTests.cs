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
        public void QuestionMarkAfterLeadingAsteriskStandsForOneCharacter()
        {
            PlusCodeRuleManager.ParsePlusCodeRules(new List<string> { "*Z?=\"LD0.Z=3\"=\"Hybrid\"" });

            Assert.Equal(new List<string> { "LD0.Z=3" }, PlusCodeRuleManager.GetPlusCodeRuleValues("XZY"));
            Assert.Empty(PlusCodeRuleManager.GetPlusCodeRuleValues("XYZ"));
        }
    }
}
