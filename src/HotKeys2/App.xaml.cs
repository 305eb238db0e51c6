/*
 * Starts the WPF application only when it is the single running instance and a matching USB device
 * is attached. OnStartup first claims a named system mutex, and a second instance shows a message
 * and shuts down. It then lists USB hubs through WMI with GetUSBDevices and scans their device IDs
 * for the two accepted product IDs, setting productdevice to 1 or 2, or shutting down if neither
 * is found. OnExit releases the mutex only when this instance owns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Management;
using System.Windows;

namespace HotKeys2
{
    public partial class App : Application
    {

        /// <summary>
        /// Kept for the life of the process so the name stays claimed until OnExit closes it.
        /// </summary>
        private static Mutex mutex;
        /// <summary>
        /// Records whether this instance acquired the mutex, because ReleaseMutex throws when
        /// called by a thread that does not own it.
        /// </summary>
        private static bool ownsMutex;
        /// <summary>
        /// Set during OnStartup to 1 for product ID 110C or 2 for 110D, and preset to 1 before the
        /// scan.
        /// </summary>
        public int productdevice { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Criar um nome único para o Mutex.
            bool isNewInstance;
            // With initiallyOwned true, the creating instance takes ownership at once;
            // isNewInstance is false when another process already created the same name.
            mutex = new Mutex(true, "HotKeys2", out isNewInstance);
            ownsMutex = isNewInstance;

            if (!isNewInstance)
            {
                // Se não for a primeira instância, exibir uma mensagem e fechar esta instância.
                MessageBox.Show("Another instance of the application is already running.");
                Application.Current.Shutdown();
                // Returning here skips base.OnStartup, so the normal startup does not continue.
                return;
            }

            //Check for the correct device (KeysBar or L-Dock)

            List<USBDeviceInfo> usbDevices = GetUSBDevices();

            string[] devices = new string[usbDevices.Count];
            

            int i = 0;
            int j = 0;
            productdevice = 1;


            bool devicefound = false;

            // If several matching devices are attached, the last one enumerated decides
            // productdevice.
            foreach (USBDeviceInfo device in usbDevices)
            {
                devices[i] = $"Device ID: {device.DeviceID}, PNP Device ID: {device.PnpDeviceID}, Description: {device.Description}";
                if (device.DeviceID.Contains("VID_0E55") && device.DeviceID.Contains("PID_110C"))
                {
                    j = i;
                    devicefound = true;
                    productdevice = 1;
                }
                if (device.DeviceID.Contains("VID_0E55") && device.DeviceID.Contains("PID_110D"))
                {
                    j = i;
                    devicefound = true;
                    productdevice = 2;
                }
                i++;

            }

            if (devicefound == false)
            {
                MessageBox.Show("KeysBar or L-Dock not found");
                Application.Current.Shutdown();
                return;
            }





            // Se for a primeira instância da aplicação, continue normalmente.
            base.OnStartup(e);
        }


        protected override void OnExit(ExitEventArgs e)
        {
            // Liberar o Mutex ao sair para que outras instâncias possam ser iniciadas.
            if (ownsMutex) mutex?.ReleaseMutex();
            mutex?.Close();
            base.OnExit(e);
        }


        // Class to hold information about USB devices
        private class USBDeviceInfo
        {
            public USBDeviceInfo(string deviceID, string pnpDeviceID, string description)
            {
                DeviceID = deviceID;
                PnpDeviceID = pnpDeviceID;
                Description = description;
            }

            public string DeviceID { get; private set; }
            public string PnpDeviceID { get; private set; }
            public string Description { get; private set; }
        }
        /// <summary>
        /// Queries Win32_USBHub and copies three string properties of each result into a
        /// USBDeviceInfo.
        /// </summary>
        private static List<USBDeviceInfo> GetUSBDevices()
        {
            // Use WMI to get information about connected USB devices
            List<USBDeviceInfo> usbDevices = new List<USBDeviceInfo>();

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_USBHub");
            ManagementObjectCollection collection = searcher.Get();

            foreach (var device in collection)
            {
                usbDevices.Add(new USBDeviceInfo(
                    (string)device.GetPropertyValue("DeviceID"),
                    (string)device.GetPropertyValue("PNPDeviceID"),
                    (string)device.GetPropertyValue("Description")
               ));
            }

            return usbDevices;
        }

    }




    /// <summary>
    /// Holds the fields of one comma-separated config line, in order: index, type, content, numeric
    /// value, name and second name.
    /// </summary>
    class Hotkeys

    {
        public string HotKeyindex { get; set; }
        public string HotKeytype { get; set; }
        public string HotKeycontent { get; set; }
        public int HotKeyvalue { get; set; }
        public string HotKeyName { get; set; }
        public string HotKeyName2 { get; set; }
    }
}
