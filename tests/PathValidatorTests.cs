/*
 * Checks that PathValidator sorts paths into PathStatus values and gives each status a display
 * colour.
 */
namespace Morphological.RoboMojo.Tests
{
	using System.Drawing;
	using System.IO;
	using Morphological.RoboMojo.BusinessLogic.PathValidation;
	using Xunit;

	public class PathValidatorTests
	{
		[Fact]
		public void ValidatePathTellsAnExistingFolderFromAMissingOneAndAnInvalidPath()
		{
			string folder = Directory.CreateTempSubdirectory().FullName;

			Assert.Equal(PathStatus.Ok, PathValidator.ValidatePath(folder));
			Assert.Equal(PathStatus.Invalid, PathValidator.ValidatePath(Path.Combine(folder, "missing")));
			// An empty string must give ArgumentException rather than Invalid.
			Assert.Equal(PathStatus.ArgumentException, PathValidator.ValidatePath(string.Empty));
		}

		[Theory]
		[InlineData(PathStatus.Ok, "GreenYellow")]
		[InlineData(PathStatus.Invalid, "Tomato")]
		[InlineData(PathStatus.ArgumentException, "Plum")]
		[InlineData(PathStatus.Exception, "Red")]
		[InlineData((PathStatus)99, "Gray")]
		public void GetAppropriateColourGivesEachStatusItsColour(PathStatus status, string colour)
		{
			Assert.Equal(Color.FromName(colour), PathValidator.GetAppropriateColour(status));
		}
	}
}
