namespace Morphological.RoboMojo.BusinessLogic.PathValidation
{
	using System.Drawing;

	/// <summary>
	/// a single place to get our color out information from.
	/// these colours are used to indicate the result of a input test.
	/// currently read only
	/// </summary>
	internal static class Colours
	{
		/// <summary>
		/// Gets the color for a NotSet value - grey.
		/// </summary>
		public static readonly Color NotSet = Color.Gray;

		/// <summary>
		/// Gets the color for a Ok value - green
		/// </summary>
		public static readonly Color Ok = Color.GreenYellow;

		/// <summary>
		/// Gets the color for a Invalid value - light red
		/// </summary>
		public static readonly Color Invalid = Color.Tomato;

		/// <summary>
		/// Gets the color for a Exceptional value - red
		/// </summary>
		public static readonly Color Exception = Color.Red;

		/// <summary>
		/// Gets the color for a ArgumentException value - plum.
		/// </summary>
		public static readonly Color ArgumentException = Color.Plum;
	}
}
