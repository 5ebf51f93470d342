namespace Ralvoro.Admob.Banner {
	public class BannerPosition {

		/// <summary>
		/// Passed to the Java class as its number.
		/// </summary>
		public enum PositionType {
			TOP_LEFT = 0,
			TOP_CENTER = 1,
			TOP_RIGHT = 2,
			BOTTOM_LEFT = 3,
			BOTTOM_CENTER = 4,
			BOTTOM_RIGHT = 5
		};
	}
}
