// Stand-in for Microsoft.Xna.Framework.GamerServices, which was an Xbox LIVE service that MonoGame
// does not have. Only the members the game calls: one gamer signed in at PlayerIndex.One (the
// machine user's name as gamertag, allowed to communicate), no marketplace, no message service.
// The billing answer is always "trial" (unpaid): nothing here makes the game a paid one.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    #region Privileges
    public enum GamerPrivilegeSetting
    {
        Blocked,
        FriendsOnly,
        Everyone
    }

    public class GamerPrivileges
    {
        public GamerPrivilegeSetting AllowCommunication
        {
            get { return GamerPrivilegeSetting.Everyone; }
        }

        /// <summary> no marketplace here </summary>
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }
    #endregion

    #region Gamers
    public class SignedInGamer
    {
        readonly GamerPrivileges privileges = new GamerPrivileges();

        public string Gamertag
        {
            get { return Environment.UserName; }
        }

        public bool IsSignedInToLive
        {
            get { return true; }
        }

        public GamerPrivileges Privileges
        {
            get { return privileges; }
        }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer one = new SignedInGamer();

        /// <summary> the one gamer at PlayerIndex.One; other indices have nobody </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return index == PlayerIndex.One ? one : null; }
        }
    }

    public static class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; set; }
    }
    #endregion

    #region Guide
    public static class Guide
    {
        /// <summary> billing stand-in: always unpaid </summary>
        public static bool IsTrialMode
        {
            get { return true; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Guide: no marketplace here (asked by " + player + ")");
        }

        public static void ShowComposeMessage(PlayerIndex player, string text, IEnumerable<object> recipients)
        {
            Console.WriteLine("Guide: message from " + player + ": " + text);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }
    }
    #endregion
}
