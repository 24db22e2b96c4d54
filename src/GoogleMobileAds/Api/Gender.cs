namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Enum representing gender for demographic ad targeting.
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// Gender is unknown.
		/// </summary>
		Unknown,

		/// <summary>
		/// Male gender.
		/// </summary>
		Male,

		/// <summary>
		/// Female gender.
		/// </summary>
		Female
	}
}
