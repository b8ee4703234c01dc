using System;
using System.Text;
using Tokenizer = jp.co.mivolix.uposcommon.util.Tokenizer;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Xunit;

namespace Common.Tests
{
    /// <summary>The util classes the printer jobs rest on.</summary>
    public class UtilTests
    {
        [Fact]
        public void TokenizerSkipsRunsOfDelimiters()
        {
            Tokenizer objTokenizer = new Tokenizer(" 12 - 34-", " -");

            Assert.Equal(2, objTokenizer.Count);
            Assert.Equal("12", objTokenizer.NextToken());
            Assert.Equal(1, objTokenizer.Count);
            Assert.Equal("34", objTokenizer.NextToken());
            Assert.False(objTokenizer.HasMoreTokens());
            Assert.Throws<InvalidOperationException>(() => objTokenizer.NextToken());
        }

        private static UnicodeByteArray NewArray()
        {
            UnicodeByteArray objArray = new UnicodeByteArray();
            objArray.SetCodePage(ByteArray.CODE437);
            objArray.SetCharacterTable(0);
            objArray.SetInternationalCharset(0);
            return objArray;
        }

        [Fact]
        public void UnicodeTextSelectsTheTableThatHoldsEachCharacter()
        {
            UnicodeByteArray objArray = NewArray();

            // é is in the current table (437); Ж only in 866 (ESC t 17); é then comes back to 437.
            objArray.Append_Unicode("A\u00E9\u0416\u00E9\u4E00");

            Assert.Equal(new byte[] { 0x41, 0x82, 0x1B, 0x74, 17, 0x86, 0x1B, 0x74, 0, 0x82, 0x3F }, objArray.GetBytes());
            Assert.Equal(0, objArray.GetTableInfo());
        }

        [Fact]
        public void OutOfTargetPagesAreNotUsed()
        {
            Assert.True(UnicodeByteArray.EnabledModule("CommonTests_ank.txt", new int[0], new int[] { 866 }));
            UnicodeByteArray objArray = NewArray();
            objArray.SetDeviceInfoName("CommonTests_ank.txt");

            objArray.Append_Unicode("\u0416");

            Assert.Equal(new byte[] { 0x3F }, objArray.GetBytes());
        }

        [Fact]
        public void InternationalCharactersAreSentInTheUsaSet()
        {
            UnicodeByteArray objArray = NewArray();
            objArray.SetInternationalCharset(8);

            objArray.Append_Unicode("A#");

            Assert.Equal(new byte[] { 0x41, 0x1B, 0x52, 0x00, 0x23 }, objArray.GetBytes());
            Assert.Equal(0, objArray.GetISetInfo());
        }

        [Fact]
        public void KanjiAreSentInKanjiMode()
        {
            UnicodeByteArray objArray = NewArray();
            objArray.SetKanjiMode(UnicodeByteArray.KANJI_MODE_OFF);

            objArray.Append_Kanji("A\u6F22", 932);
            objArray.Append_Unicode("B");

            byte[] abyKanji = Encoding.GetEncoding(932).GetBytes("\u6F22");
            Assert.Equal(new byte[] { 0x41, 0x1C, 0x26, abyKanji[0], abyKanji[1], 0x1C, 0x2E, 0x42 }, objArray.GetBytes());
            Assert.Equal(UnicodeByteArray.KANJI_MODE_OFF, objArray.GetKanjiMode());
        }

        private class SettingsStruct : CommonStruct
        {
            private string m_strName;

            public int GetCount() { return 1; }
            public string GetName() { return m_strName; }
            public void SetName(string strName) { m_strName = strName; }
        }

        [Fact]
        public void CloneCopiesTheValuesAfterAReadOnlyGetter()
        {
            SettingsStruct objStruct = new SettingsStruct();
            objStruct.SetName("TM");

            SettingsStruct objClone = (SettingsStruct)objStruct.Clone();

            Assert.Equal("TM", objClone.GetName());
        }

        private class DataStruct : CommonStruct
        {
            private byte[] m_abyData;

            public byte[] GetData() { return m_abyData; }
            public void SetData(byte[] abyData) { m_abyData = abyData; }
        }

        [Fact]
        public void StructsWithEqualByteArraysAreEqual()
        {
            DataStruct objFirst = new DataStruct();
            objFirst.SetData(new byte[] { 0x1B, 0x40 });
            DataStruct objSecond = new DataStruct();
            objSecond.SetData(new byte[] { 0x1B, 0x40 });

            Assert.True(objFirst.Equals(objSecond));
        }
    }
}

namespace Common.Tests
{
    using System.Collections.Generic;
    using jp.co.mivolix.uposcommon.util;

    /// <summary>User-defined characters registered from the entry (Unicode_1, Unicode_2, ...).</summary>
    public class UnicodeCharacterControlTests
    {
        private class Entry : BaseConfigProperties
        {
            public Dictionary<string, string> Values = new Dictionary<string, string>();

            public string GetPropertyValue(string strPropertyName)
            {
                string strValue;
                return Values.TryGetValue(strPropertyName, out strValue) ? strValue : null;
            }
        }

        [Fact]
        public void RegisteredCharactersAreSentWithTheirCommand()
        {
            Entry objProperties = new Entry();
            objProperties.Values["Unicode_1"] = "U+E000,0x1B2A";
            objProperties.Values["Unicode_2"] = "U+E001,x,0x41";
            UPOSEntry objEntry = new UPOSEntry();
            objEntry.CreateEntry(objProperties);
            UnicodeCharacterControl objControl = new UnicodeCharacterControl();

            objControl.InitializeInstance(objEntry);

            Assert.Equal(1, objControl.GetRegistryCount());
            Assert.True(objControl.IsRegistered(0xE000));
            Assert.True(objControl.IsWordChar(0xE000));
            Assert.False(objControl.IsWordChar(0xE001));
            // The character's command, then the international set and table to go back to.
            Assert.Equal(new byte[] { 0x1B, 0x2A, 0x1B, 0x52, 0x00, 0x1B, 0x74, 0x00 }, objControl.GetCommand(0xE000, 0, 0, 0));
            Assert.Equal(new byte[] { 0x1B, 0x52, 0x00, 0x1B, 0x74, 0x00 }, objControl.GetCommand(0xE001, 0, 0, 0));
        }
    }
}
