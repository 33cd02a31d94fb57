/*
 * Carries a success flag, a message and the user data records keyed by string from a PlayFab call;
 * Data is stored exactly as passed, null included.
 */
using System.Collections.Generic;
using Cyvatix.Core;
using PlayFab.ClientModels;

namespace Cyvatix.Playfab
{
    public class PlayfabUserDataEventArgs : ResultEventArgs
    {
        public PlayfabUserDataEventArgs(bool isSuccess, Dictionary<string, UserDataRecord> data, string message = "")
            : base(isSuccess, message)
        {
            Data = data;
        }

        public Dictionary<string, UserDataRecord> Data { get; private set; }
    }
}
