namespace jp.co.mivolix.uposcommon.util
{
    /// <summary>
    /// Interface for ConfigProperties class per device. 
    /// The class managed properties read and seted as the deviec use
    /// </summary>
    public interface BaseConfigProperties
    {
		/// <summary>
		/// Get the property value according to the property name.
		/// Check if the parameter is the correct one or not.
		/// </summary>
		/// <param name="strPropertyName">the property name defined to each setting</param>
		/// <returns>the property value got</returns>
		string GetPropertyValue(string strPropertyName);
    }
}
