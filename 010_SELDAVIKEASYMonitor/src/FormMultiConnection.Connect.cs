/*
 * Connects measuring devices from the multi-connection form and switches each of six device slots
 * between connected and disconnected. ConnectDevice first pings the target address through the
 * ICMP API. It then opens the device with shortened timeouts, and if the plain connect fails it
 * falls back to ConnectSupersede followed by a reconnect. Every failure, including a missing ping
 * reply, ends in one handler that logs the exception and shows a message with the local adapter's
 * address settings. Each button handler either disconnects its slot's device or opens or brings
 * forward the single shared connection dialog, first recording the chosen slot in mDeviceNumber.
 */
namespace SELDAVIK.EASYMonitor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using SELDAVIK.Communication.Connection;
    using SELDAVIK.MP85AToolkit;
    using System.Net;

    /// <summary>
    /// Modeless form to connect/disconnect multiple devices
    /// </summary>
    public partial class FormMultiConnection : Form
    {
        /// <summary>
        /// Always returns normally: errors are logged and shown in a message box and never passed
        /// to the caller, so the call itself does not tell the caller whether the device is now
        /// connected.
        /// </summary>
        private void ConnectDevice(string IPaddress, MP85 MyDeviceToConnect, int DeviceNumber)
        {
            IntPtr replyBuffer = IntPtr.Zero;
            try
            {
                //Ping first, handshake troubles otherwise
                ICMP_ECHO_REPLY er = new ICMP_ECHO_REPLY(255);
                // The reply size is set explicitly, and a zero-initialised native block of that
                // size is allocated and attached as the reply data.
                er.DataSize = 255;
                replyBuffer = LocalAlloc(LMEM_ZEROINIT, er.DataSize);
                er.Data = replyBuffer;
                IntPtr hFile = IcmpCreateFile();
                IPAddress ip = null;
                byte[] sendBuf = System.Text.Encoding.ASCII.GetBytes(new string('\0', LMEM_ZEROINIT));
                ip = IPAddress.Parse(IPaddress);
                uint uDestAddrNetOrder = (uint)ip.Address; //Intel's native little endian host order produces network order
                // Sends one echo request with a 100 ms timeout; the result is the number of
                // replies received, so 1 means the device answered.
                uint dwReturn = IcmpSendEcho(
                hFile,
                uDestAddrNetOrder,
                sendBuf,
                (short)sendBuf.Length,
                IntPtr.Zero,
                er._Data,
                er._Data.Length,
                100);
                // The original timeouts are saved before any change so that the finally block can
                // restore them whatever the outcome.
                uint iRo = MyDeviceToConnect.Connection.ReadTimeout;
                uint iWo = MyDeviceToConnect.Connection.WriteTimeout;
                // Without exactly one reply no connection is tried, and the failure reaches the
                // outer handler as an OpenFailedException.
                if (dwReturn == 1)
                {
                    try
                    {
                        //Connect procedure...
                        MyDeviceToConnect.Connection.ReadTimeout = 1000;
                        // Both timeouts are lowered to 1000 only for the duration of the connect
                        // attempts below.
                        MyDeviceToConnect.Connection.WriteTimeout = 1000;
                        // The first attempt is a plain connect on port 4020.
                        MyDeviceToConnect.Connect(IPaddress, 4020);
                        MyLogging.MyLogging.LogMyInformation(Name, "DeviceNumber = " + DeviceNumber.ToString() + ", AutoConnection successful", null);
                    }
                    catch (System.Net.Sockets.SocketException) //Did not work
                    {
                        //Check if it is the device that is already superseded
                        try
                        {
                            // After a SocketException the session is opened with ConnectSupersede,
                            // then closed and reopened with a normal Connect. An
                            // OpenFailedException thrown from this catch block is not caught by
                            // the sibling OpenFailedException handler below; it goes straight to
                            // the outer catch.
                            MyDeviceToConnect.ConnectSupersede(IPaddress);
                            MyDeviceToConnect.Disconnect();
                            MyDeviceToConnect.Connect(IPaddress, 4020);
                            MyLogging.MyLogging.LogMyInformation(Name, "DeviceNumber = " + DeviceNumber.ToString() + ", AutoConnection Superseded successful", null);
                        }
                        catch (System.Net.Sockets.SocketException)
                        {
                            //Something else is going wrong, 
                            throw new OpenFailedException();
                        }
                    }
                    catch (OpenFailedException)
                    {
                        //Maybe device is superseeded
                        try
                        {
                            // The same supersede, disconnect and reconnect sequence runs for an
                            // OpenFailedException from the first connect, here reconnecting on
                            // port 4020.
                            MyDeviceToConnect.ConnectSupersede(IPaddress);
                            MyDeviceToConnect.Disconnect();
                            MyDeviceToConnect.Connect(IPaddress, 4020);
                            MyLogging.MyLogging.LogMyInformation(Name, "DeviceNumber = " + DeviceNumber.ToString() + ", AutoConnection Superseded successful", null);
                        }
                        catch (System.Net.Sockets.SocketException)
                        {
                            //Something else is going wrong, 
                            throw new OpenFailedException();
                        }
                    }
                    finally
                    {
                        // Runs after success and after every failure inside this try, so the
                        // device keeps its original timeouts even when an exception leaves for the
                        // outer handler.
                        MyDeviceToConnect.Connection.ReadTimeout = iRo;
                        MyDeviceToConnect.Connection.WriteTimeout = iWo;
                    }
                }
                else
                {
                    throw new OpenFailedException();
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here. The first network adapter's address, mask and gateway
                // are read so the message shows from which local network the connection was tried.
                IP_ADAPTER_INFO myAdapterInfo = new IP_ADAPTER_INFO();
                //Unpack adapter
                IP_ADDR_STRING myIPAddressList = new IP_ADDR_STRING();
                IP_ADDR_STRING myGatewayList = new IP_ADDR_STRING();
                uint iPAddresses = 0;
                int sizeInfo = 0;
                int result;

                // GetAdaptersInfo is called twice: first with no buffer, which only writes the
                // required size into sizeInfo, then with a zero-initialised block of that size.
                result = GetAdaptersInfo(IntPtr.Zero, ref sizeInfo);
                IntPtr pAdapterInfo = LocalAlloc(LMEM_ZEROINIT, sizeInfo);
                result = GetAdaptersInfo(pAdapterInfo, ref sizeInfo);
                // 0 means success; on any other result the address structures keep their
                // default-constructed values.
                if (0 == result)
                {
                    // Only the adapter at offset 0, the first in the list, is unpacked.
                    myAdapterInfo = new IP_ADAPTER_INFO(pAdapterInfo, 0);
                    myIPAddressList = myAdapterInfo.IpAddressList;
                    myGatewayList = myAdapterInfo.GatewayList;
                    iPAddresses = myAdapterInfo.DhcpEnabled;
                    iPAddresses.ToString();
                }

                MyLogging.MyLogging.LogMyState(ex, Name, "Problem Device " + DeviceNumber.ToString() + " AutoConnect()");
                // The message is built as the exception text, "@", the target address, then the
                // local IP, mask and gateway in brackets separated by slashes.
                MyMessageBox.MyMessageBox.ShowBox(ex.Message + " @ " + IPaddress + " from (" + myIPAddressList.IpAddress.String + " / " + myIPAddressList.IpMask.String + " / " + myGatewayList.IpAddress.String + ")", "AutoConnect()", false, Color.Maroon);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(pAdapterInfo);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(replyBuffer);
            }
        }

        /// <summary>
        /// Toggles slot 1: a connected mDevice1 is disconnected and AllowOfflineMode is called;
        /// otherwise the connection dialog is shown for this slot.
        /// </summary>
        private void btn1Connect_Click(object sender, EventArgs e)
        {
            if (mDevice1.IsConnected)
            {
                mDevice1.Disconnect();
                AllowOfflineMode();
                return;
            }

            // Set before the dialog is opened or brought forward, so the shared field names the
            // slot the user picked last.
            mDeviceNumber = 1;
            if (mDlgConnection != null)
            {
                try
                {
                    // One connection dialog serves all slots. An existing one is only brought to
                    // front and keeps the device number it was constructed with. If that call
                    // throws, the old form is replaced by a new one.
                    mDlgConnection.BringToFront();
                }
                catch
                {
                    // Every slot passes mDevice by reference together with its slot number.
                    mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                    mDlgConnection.Show();
                }
            }
            else
            {
                mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                mDlgConnection.Show();
            }
        }

        /// <summary>
        /// Same toggle for slot 2 with mDevice2; the handlers below repeat it for slots 3 to 6.
        /// </summary>
        private void btn2Connect_Click(object sender, EventArgs e)
        {
            if (mDevice2.IsConnected)
            {
                mDevice2.Disconnect();
                AllowOfflineMode();
                return;
            }

            mDeviceNumber = 2;
            if (mDlgConnection != null)
            {
                try
                {
                    mDlgConnection.BringToFront();
                }
                catch
                {
                    mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                    mDlgConnection.Show();
                }
            }
            else
            {
                mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                mDlgConnection.Show();
            }
        }

        /// <summary>
        /// Slot 3: disconnects mDevice3 if it is connected, otherwise shows the shared dialog with
        /// mDeviceNumber 3.
        /// </summary>
        private void btn3Connect_Click(object sender, EventArgs e)
        {
            if (mDevice3.IsConnected)
            {
                mDevice3.Disconnect();
                AllowOfflineMode();
                return;
            }

            mDeviceNumber = 3;
            if (mDlgConnection != null)
            {
                try
                {
                    mDlgConnection.BringToFront();
                }
                catch
                {
                    mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                    mDlgConnection.Show();
                }
            }
            else
            {
                mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                mDlgConnection.Show();
            }
        }

        /// <summary>
        /// Slot 4: disconnects mDevice4 if it is connected, otherwise shows the shared dialog with
        /// mDeviceNumber 4.
        /// </summary>
        private void btn4Connect_Click(object sender, EventArgs e)
        {
            if (mDevice4.IsConnected)
            {
                mDevice4.Disconnect();
                AllowOfflineMode();
                return;
            }

            mDeviceNumber = 4;
            if (mDlgConnection != null)
            {
                try
                {
                    mDlgConnection.BringToFront();
                }
                catch
                {
                    mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                    mDlgConnection.Show();
                }
            }
            else
            {
                mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                mDlgConnection.Show();
            }
        }

        /// <summary>
        /// Slot 5: disconnects mDevice5 if it is connected, otherwise shows the shared dialog with
        /// mDeviceNumber 5.
        /// </summary>
        private void btn5Connect_Click(object sender, EventArgs e)
        {
            if (mDevice5.IsConnected)
            {
                mDevice5.Disconnect();
                AllowOfflineMode();
                return;
            }

            mDeviceNumber = 5;
            if (mDlgConnection != null)
            {
                try
                {
                    mDlgConnection.BringToFront();
                }
                catch
                {
                    mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                    mDlgConnection.Show();
                }
            }
            else
            {
                mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                mDlgConnection.Show();
            }
        }

        /// <summary>
        /// Slot 6: disconnects mDevice6 if it is connected, otherwise shows the shared dialog with
        /// mDeviceNumber 6.
        /// </summary>
        private void btn6Connect_Click(object sender, EventArgs e)
        {
            if (mDevice6.IsConnected)
            {
                mDevice6.Disconnect();
                AllowOfflineMode();
                return;
            }

            mDeviceNumber = 6;
            if (mDlgConnection != null)
            {
                try
                {
                    mDlgConnection.BringToFront();
                }
                catch
                {
                    mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                    mDlgConnection.Show();
                }
            }
            else
            {
                mDlgConnection = new FormConnection(this, mDeviceNumber, ref mDevice, null, null, false);
                mDlgConnection.Show();
            }
        }
    }
}
