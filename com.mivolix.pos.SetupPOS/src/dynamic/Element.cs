namespace com.mivolix.pos.SetupPOS.dynamic
{
	/// <summary>
	/// Summary description for Element.
	///Generic interface to represent an element from the XML file. The generic
	///idea is that any element within the XML file can be converted into some
	///object implementing this interface. This interface provides a set of generic APIs that will be used to process each
	///of the models. The idea is simple. Each element within the XML file is converted to an object that implements this interface. 
	///Each such element will typically have attributes and the other XML elements within it. Each of these embedded
	///elements will itself be an object and will be implementing this interface. The objects hence created will
	///be added to a tree like structure using the Add() method. The objects may also have some attributes. Each
	///of the attributes will be set using the SetAttributes() method
	/// </summary>

	public interface Element
	{
		/// <summary>
		/// Adds a new object implementing the dynamic.Element interface to the children. The objNew will contain the
		/// methods to be executed if it is an action.
		/// </summary>
		/// <param name="objNew">The new element object that needs to be added. Can be an action or a UIElement</param>
		void Add( Element objNew );

        /// <summary>
		/// Called when the parser initializes the object with the attribute name.
		/// </summary>
		void SetAttributes( string strName, string strValue );
	}
}
