/*
 * Copies every field of one CharacterDataStruct into another, and does the same element by element
 * for arrays. When a target exists, the values go into it, so the first argument is changed in
 * place and returned. A new object is made only when the target is null, and a null source yields
 * null.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	public class CharacterDataStructHelper
	{
		public static CharacterDataStruct Clone( CharacterDataStruct objOrgStruct, CharacterDataStruct objNewStruct )
		{
			// Example: target null and source set gives a fresh struct filled from the source;
			// target set and source null returns null and leaves the target untouched.
			CharacterDataStruct objCopyStruct	= objOrgStruct;
			if( objOrgStruct == null && objNewStruct != null )
			{
				objCopyStruct					= new CharacterDataStruct();
			}


			//----- Fetches null.
			if( objNewStruct == null )
			{
				objCopyStruct		= null;
			}
			//----- Copies a value.
			else 
			{
				objCopyStruct.SetDataType( objNewStruct.GetDataType() );
				objCopyStruct.SetCharData( objNewStruct.GetCharData() );
				objCopyStruct.SetLineSpacing( objNewStruct.GetLineSpacing() );
				objCopyStruct.SetCharHeight( objNewStruct.GetCharHeight() );
				objCopyStruct.SetCharWidth( objNewStruct.GetCharWidth() );
				objCopyStruct.SetHeightRate( objNewStruct.GetHeightRate() );
				objCopyStruct.SetWidthRate( objNewStruct.GetWidthRate() );
				objCopyStruct.SetCharLength( objNewStruct.GetCharLength() );
				objCopyStruct.SetMultiBytePosition( objNewStruct.GetMultiBytePosition() );
				objCopyStruct.SetCharacterSet( objNewStruct.GetCharacterSet() );
				objCopyStruct.SetFontType( objNewStruct.GetFontType() );
				objCopyStruct.SetBlinkAttribute( objNewStruct.GetBlinkAttribute() );
				objCopyStruct.SetBoldAttribute( objNewStruct.GetBoldAttribute() );
				objCopyStruct.SetReverseAttribute( objNewStruct.GetReverseAttribute() );

			}

			return objCopyStruct;
		}

		public static CharacterDataStruct[] CloneArray( CharacterDataStruct[] aobjOrgStruct, CharacterDataStruct[] aobjNewStruct )
		{
			CharacterDataStruct[] aobjCopyStruct		= aobjOrgStruct;
			if( aobjOrgStruct == null && aobjNewStruct != null )
			{
				// A newly made array starts with null elements, so each Clone call below allocates
				// its own struct.
				aobjCopyStruct							= new CharacterDataStruct[ aobjNewStruct.Length ];
			}

			//----- Fetches null.
			if( aobjNewStruct == null )
			{
				aobjCopyStruct		= null;
			}
			//----- Copies a value.
			else 
			{
				// Arrays of different lengths are not merged. Lengths 3 and 4 give null, and the
				// target array is left as it was.
				if( aobjCopyStruct.Length != aobjNewStruct.Length )
				{
					return null;
				}
				//----- Clone
				for( int i = 0 ; i < aobjNewStruct.Length ; i++ )
				{
					// Each element goes through Clone, so an existing element is overwritten in
					// place, and a null source element puts null in that slot.
					aobjCopyStruct[ i ]			= CharacterDataStructHelper.Clone( aobjCopyStruct[ i ], aobjNewStruct[ i ] );
				}
			}

			return aobjCopyStruct;
		}
	}
}
