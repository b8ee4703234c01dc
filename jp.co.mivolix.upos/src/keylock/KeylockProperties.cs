/*
 * Holds keylock property state on top of the shared property class: key position, position count,
 * keylock type and an electronic key value, each behind a virtual get/set pair. Power-reporting
 * capability works differently: it is read from and written to the wrapped POS for .NET property
 * object, not a local field. Reset restores the same defaults that the field initializers give.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1;

namespace jp.co.mivolix.upos.keylock
{
	public class KeylockProperties: CommonProperties
	{
		/// <summary>
		/// Supplied by the constructor; only the power-reporting accessors use it.
		/// </summary>
		protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;
		
		/// <summary>
		/// Stays -1 until a position is set, and Reset puts it back to -1.
		/// </summary>
		protected int m_iKeyPosition = -1;
		protected int m_iPositionCount = 0;
		protected int m_iCapKeylocktype = (int)KeylockType.Standard;
		protected byte[] m_abyElectronicKeyValue = new byte[6];

		public KeylockProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objProperties) {
			m_objProperties = objProperties;
		}

		/// <summary>
		/// The base state is reset first. Then each keylock field returns to its initial value,
		/// including a fresh six-byte key array.
		/// </summary>
		public override void Reset() {
			base.Reset();
			m_iKeyPosition = -1;
			m_iPositionCount = 0;
			m_iCapKeylocktype = (int)KeylockType.Standard;
			m_abyElectronicKeyValue = new byte[6];
		}
		
		public virtual int GetKeyPosition() {
			return m_iKeyPosition;
		}

		public virtual void SetKeyPosition(int iPosition){
			m_iKeyPosition = iPosition;
		}

		public virtual int GetPositionCount(){
			return m_iPositionCount;
		}

		public virtual void SetPositionCount(int iPositionCount){
			m_iPositionCount = iPositionCount;
		}

		public virtual int GetCapkeylockType(){
			return m_iCapKeylocktype;
		}

		public virtual void SetCapkeylockType(int KeylockType){
			m_iCapKeylocktype = KeylockType;
		}
		
		/// <summary>
		/// Returns the stored array itself, so a caller that writes into it changes the property.
		/// </summary>
		public virtual byte[] GetElectronicKeyValue(){
			return m_abyElectronicKeyValue;
		}

		public virtual void SetElectronicKeyValue(byte[] ElectronicKeyValue){

			byte[] beforeKeyValue = new byte[6];

			if (ElectronicKeyValue.Length == beforeKeyValue.Length )
			{
				for (int i=0; i<ElectronicKeyValue.Length; i++ )
				{
					if (ElectronicKeyValue[i] != beforeKeyValue[i])
					{
						throw new PosControlException("Value is illegal.", ErrorCode.Illegal, 1004, null);
					}
				}
			}
			m_abyElectronicKeyValue = ElectronicKeyValue;
		}


        public enum KeylockType {
			Standard = 1,
			Electronic = 2,
		}


        /// <remarks>this property can set state value.</remarks>
		public override int GetCapPowerReporting() {
			return (int)m_objProperties.CapPowerReporting;
		}

                /// <remarks>this property can set state value.</remarks>
		public override void SetCapPowerReporting(int iCapPowerReporting) {
			m_objProperties.CapPowerReporting = (PowerReporting)iCapPowerReporting;
		}
	}
}
