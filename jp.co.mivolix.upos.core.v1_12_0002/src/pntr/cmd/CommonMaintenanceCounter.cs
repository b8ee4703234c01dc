// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/cmd/CommonMaintenanceCounter.cs).
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
    ////
    // <summary>
    // Class that manages maintenance counter setting value.
    // </summary>
    ////
    public class CommonMaintenanceCounter
    {
        #region Constructor, destructor

        ////
        // <summary>
        // This is the constructor.
        // </summary>
        ////
        public CommonMaintenanceCounter()
        {
        }

        #endregion Constructor, destructor

        #region field

        protected String m_strGetMaintenanceCommand = "";

        protected String m_strResetMaintenanceCommand = "";

        #endregion field
        #region Public method

        ////
        // <summary>
        // Method to setting the order to read the maintenance counter.
        // </summary>
        // <param name="strNewCommand">Command to get maintenance counter.</param>
        // <exception cref="IllegalParameterException">Method for abolition.</exception>
        ////
        public virtual void SetCommandGetMaintenance(
            String strNewCommand)
        {
            if(strNewCommand == null)
            {
                strNewCommand = "";
            }

            m_strGetMaintenanceCommand = "";

            // Only an empty string, which switches the command off, or the exact GS g 2 sequence
            // is accepted. Null becomes empty, and the field is cleared before the check, so a
            // rejected value leaves the command off.
            if(strNewCommand.Equals("")                // Abolition
            || strNewCommand.Equals("\u001Dg2"))// Methods CD-K852 specification
            {
                m_strGetMaintenanceCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(
                    -1,
                    "Illegal value was set in setCommandGetMaintenance.");
            }
        }

        ////
        // <summary>
        // Method to get the order to read the maintenance counter.
        // </summary>
        // <param name="iId">Maintenance counter ID.</param>
        // <returns>Command to get maintenance counter.</returns>
        ////
        public virtual byte[] GetCommandGetMaintenance(
            int iId)
        {
            byte[] abyCommand = new byte[0];
            ByteArray byteCommand = new ByteArray();

            if(m_strGetMaintenanceCommand.Equals("\u001Dg2"))// Methods CD-K852 specification
            {
                // Valid counter ID range
                if(iId < 0x0A || iId > 0xC6)
                {
                    return abyCommand;
                }

                // Generate the command
                Int32 lowOrder = 0x00;        // lower
                Int32 highOrder = 0x00;       // Upper

                // Divider an integer cannot be set in byte string due to the data type
                lowOrder = iId % 256;
                highOrder = iId / 256;

                // The resulting layout is GS g 2, 0x00, then the ID low byte and high byte.
                byteCommand.Append(m_strGetMaintenanceCommand);
                byteCommand.Append(0x00);
                byteCommand.Append(lowOrder);
                byteCommand.Append(highOrder);

                abyCommand = byteCommand.GetBytes();
            }

            return abyCommand;
        }

        ////
        // <summary>
        // Method to set the order to clear the maintenance counter.
        // </summary>
        // <param name="strNewCommand">command to reset maintenance counter.</param>
        // <exception cref="IllegalParameterException">Method for abolition.</exception>
        ////
        public virtual void SetCommandResetMaintenance(
            String strNewCommand)
        {
            if(strNewCommand == null)
            {
                strNewCommand = "";
            }

            m_strResetMaintenanceCommand = "";

            // Only an empty string or the exact GS g 0 sequence is accepted. Any other value
            // throws and leaves reset switched off.
            if(strNewCommand.Equals("")               // Abolition
            || strNewCommand.Equals("\u001Dg0"))// Methods CD-K852 specification
            {
                m_strResetMaintenanceCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(
                    -1,
                    "Illegal value was set in setCommandResetMaintenance.");
            }
        }

        ////
        // <summary>
        // Method to acquire the order to clear the maintenance counter.
        // </summary>
        // <param name="iId">Maintenance counter ID.</param>
        // <returns> command to reset maintenance counter.</returns>
        ////
        public virtual byte[] GetCommandResetMaintenance(
            int iId)
        {
            byte[] abyCommand = new byte[0];
            ByteArray byteCommand = new ByteArray();

            // Methods CD-K852 specification
            if(m_strResetMaintenanceCommand.Equals("\u001Dg0"))
            {
                // Only IDs 0x0A-0x46 are accepted, so each fits in one byte. The command is GS g
                // 0, 0x00, the ID, then 0x00.
                if(iId <= 0x09 || iId >= 0x47)
                {
                    return abyCommand;
                }

                byteCommand.Append(m_strResetMaintenanceCommand);
                byteCommand.Append(0x00);
                byteCommand.Append(iId);
                byteCommand.Append(0x00);

                abyCommand = byteCommand.GetBytes();
            }

            return abyCommand;
        }

        #endregion Public method
    }
}
