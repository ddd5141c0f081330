/*
 * Checks that ProviderLoader creates the type named by an appSettings key, and that any failure
 * comes out as a ProviderLoaderException.
 */
namespace Morphological.RoboMojo.Tests
{
	using System.Text;
	using Morphological.RoboMojo.Common.Utilities;
	using Xunit;

	public class CommonTests
	{
		[Fact]
		public void ProviderLoaderCreatesTheConfiguredType()
		{
			TestSettings.Set("Test.Provider", typeof(StringBuilder).AssemblyQualifiedName);

			Assert.IsType<StringBuilder>(ProviderLoader.CreateInstanceFromConfig("Test.Provider"));
		}

		/// <summary>
		/// Both a null setting and a name that cannot be loaded must fail; the catch in
		/// CreateInstanceFromConfig names the key in the message and keeps the cause as
		/// InnerException.
		/// </summary>
		[Theory]
		[InlineData(null)]
		[InlineData("No.Such.Type, No.Such.Assembly")]
		public void ProviderLoaderThrowsWithTheCauseWhenTheTypeCannotBeMade(string typeName)
		{
			TestSettings.Set("Test.Provider", typeName);

			var ex = Assert.Throws<ProviderLoaderException>(() => ProviderLoader.CreateInstanceFromConfig("Test.Provider"));
			Assert.Contains("Test.Provider", ex.Message);
			Assert.NotNull(ex.InnerException);
		}
	}
}
