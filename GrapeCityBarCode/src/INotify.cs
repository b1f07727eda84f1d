namespace GrapeCity.BarCode
{
	/// <summary>
	/// Interface for notification processing.
	/// </summary>
	public interface INotify 
	{
		/// <summary>
		/// Process for DataChanged occurence.
		/// </summary>
		/// <param name="propName">Name of the changed property.</param>
		/// <param name="sender">The object raised DataChanged event(for example Code93).</param>
		void ChangeValue( string propName , object sender );
	}

}
