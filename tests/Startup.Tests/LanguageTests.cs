/*
 * Checks that the generated English file holds the extra terms and that GetString fills each __
 * mark with the following arguments.
 */
using System.IO;
using Xunit;

namespace Startup.Tests
{
	public class LanguageTests
	{
		[Fact]
		public void LanguageFileHoldsTheExtraTermsAndKeysFillTheBlanks()
		{
			TestEnv.Init();
			string english = File.ReadAllText(Path.Combine(TestEnv.LangDir, "English.txt"));
			Assert.Contains("[<=Msg]\r\nString=__ must be <= __", english);
			// The two __ marks take the two arguments from left to right.
			Assert.Equal("Port Buffer Size: must be <= 51200", LangFuncs.GetString("<=Msg", "Port Buffer Size:", "51200"));
			// A term no table holds reads as itself.
			Assert.Equal("No such term", LangFuncs.GetString("No such term"));
		}
	}
}
