namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Preset banner anchors; the numbers may be passed to native code, so keep them fixed.
	/// </summary>
	public enum AdPosition
	{
		/// <summary>
		/// Place an ad at the top of the screen.
		/// <summary>
		Top = 0,

		/// <summary>
		/// Place an ad at the bottom of the screen.
		/// <summary>
		Bottom = 1,

		/// <summary>
		/// Place an ad at the top left of the screen.
		/// <summary>
		TopLeft = 2,

		/// <summary>
		/// Place an ad at the top right of the screen.
		/// <summary>
		TopRight = 3,

		/// <summary>
		/// Place an ad at the bottom left of the screen.
		/// <summary>
		BottomLeft = 4,

		/// <summary>
		/// Place an ad at the bottom right of the screen.
		/// <summary>
		BottomRight = 5,

		/// <summary>
		/// Place an ad at the middle of the screen.
		/// <summary>
		Center = 6
	}
}
