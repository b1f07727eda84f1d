namespace GrapeCity.BarCode
{
	/// <summary>
	/// Interface for serialization processing.
	/// </summary>
    public interface IBarCodeOptions : System.Runtime.Serialization.ISerializable
    {
		/// <summary>
		/// Dummy method
		/// </summary>
        void Dummy();
    }

}
