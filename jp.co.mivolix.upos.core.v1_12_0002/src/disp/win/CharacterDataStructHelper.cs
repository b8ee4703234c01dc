// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/CharacterDataStructHelper.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win {
    /// <summary>
    /// Copies CharacterDataStruct values field by field through the public getters and setters,
    /// either into an existing target or into a new one.
    /// </summary>
    public class CharacterDataStructHelper {
        /// <summary>
        /// CharacterDataStructの内容を複製します。
        /// 結果は新しいCharacterDataStructのインスタンスとなり、元のCharacterDataStructは
        /// いささかも変更されることはありません。
        /// </summary>
        public static CharacterDataStruct Clone(CharacterDataStruct objOrgStruct, CharacterDataStruct objNewStruct) {
            // The first argument is the target that gets overwritten and the second is the source
            // that is read. When a target is given, that same object is changed and returned.
            CharacterDataStruct objStruct = objOrgStruct;
            // A null target with a non-null source gets a fresh instance, so copying into an empty
            // slot works.
            if ((objOrgStruct == null) && (objNewStruct != null)) {
                objStruct = new CharacterDataStruct();
            }
            if (objNewStruct == null) {
                // A null source always yields null, even if a target was passed in, and that
                // target is left untouched.
                objStruct = null;
            } else {
                // Copying goes through the virtual getters and setters, so subclass overrides on
                // either object take part in the copy.
                objStruct.SetDataType(objNewStruct.GetDataType());
                objStruct.SetCharData(objNewStruct.GetCharData());
                objStruct.SetCharStringData(objNewStruct.GetCharStringData());
                // The UTF-8 array reference is shared, not copied, so the source and target then
                // point at the same bytes.
                objStruct.SetCharData_UTF8(objNewStruct.GetCharData_UTF8());
                objStruct.SetIsFullChar(objNewStruct.GetIsFullChar());
                objStruct.SetInternalStringLength(objNewStruct.GetInternalStringLength());
                objStruct.SetStandardMode(objNewStruct.GetStandardMode());
                objStruct.SetLineSpacing(objNewStruct.GetLineSpacing());
                objStruct.SetCharHeight(objNewStruct.GetCharHeight());
                objStruct.SetCharWidth(objNewStruct.GetCharWidth());
                objStruct.SetHeightRate(objNewStruct.GetHeightRate());
                objStruct.SetWidthRate(objNewStruct.GetWidthRate());
                objStruct.SetCharLength(objNewStruct.GetCharLength());
                objStruct.SetMultiBytePosition(objNewStruct.GetMultiBytePosition());
                objStruct.SetCharacterSet(objNewStruct.GetCharacterSet());
                objStruct.SetFontType(objNewStruct.GetFontType());
                // The three style bits are copied one by one through their flags. Bits other than
                // 0x0001, 0x0002 and 0x0004 in the source are not carried over.
                objStruct.SetBlinkAttribute(objNewStruct.GetBlinkAttribute());
                objStruct.SetBoldAttribute(objNewStruct.GetBoldAttribute());
                objStruct.SetReverseAttribute(objNewStruct.GetReverseAttribute());
            }
            return objStruct;
        }

        /// <summary>
        /// CharacterDataStructの配列の内容を複製します。
        /// 結果は新しいCharacterDataStructの配列のインスタンスとなり、元のCharacterDataStructの配列は
        /// いささかも変更されることはありません。
        /// </summary>
        public static CharacterDataStruct[] CloneArray(CharacterDataStruct[] aobjOrgStruct, CharacterDataStruct[] aobjNewStruct) {
            // Same argument order as Clone: the first array is the target and the second is the
            // source. A given target array is filled in place and returned.
            CharacterDataStruct[] aobjMyClass = aobjOrgStruct;
            if ((aobjOrgStruct == null) && (aobjNewStruct != null)) {
                // A null target gets a new array the same length as the source. Its slots start as
                // null, so Clone creates each element.
                aobjMyClass = new CharacterDataStruct[aobjNewStruct.Length];
            }
            if (aobjNewStruct == null) {
                aobjMyClass = null;
            } else {
                // Arrays of different lengths are not resized. The result is null and the target
                // is left unchanged.
                if (aobjMyClass.Length != aobjNewStruct.Length) {
                    return null;
                } else {
                    for (int i = 0; i < aobjNewStruct.Length; i++) {
                        // Each slot is reused if it already holds an object, or created if it is
                        // null. A null source slot makes the target slot null.
                        aobjMyClass[i] = Clone(aobjMyClass[i], aobjNewStruct[i]);
                    }
                }
            }
            return aobjMyClass;
        }
    }
}
