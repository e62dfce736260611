/*
 * Holds quarry state in one struct and can stamp it with the current time as the last quit moment.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class Quarry_Save : MonoBehaviour 
{
    public quarryData currentData;

    public struct quarryData
    {
        public long lastQuitTime;
        public int workers;
        public int mines;
        public int machines;
        public float collectedQuarryDirt;
        public float collectedOfflineDirt;
        public int deliveryYardCount;
        public int warehouseCount;
        public bool workerInfoView;
        public bool truckInfoView;
        public bool mineInfoView;
        public bool warehouseInfoView;
        public bool deliveryYardInfoView;
        public bool hasDemonSkin;
        public bool hasDiggerSkin;
        public bool hasFactorySkin;
        public bool hasNameCompany;
        public int demonSkinActive;
        public int diggerskinActive;
        public int factorySkinActive;
        /// <summary>
        /// When the struct is marshaled, the name goes into a fixed 50-character inline buffer, so
        /// longer names are cut off.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string nameCompany;
    }

    public void setLastQuit()
    {
        // Integer division drops the sub-second remainder and reads local time, not UTC.
        currentData.lastQuitTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
    }
}
