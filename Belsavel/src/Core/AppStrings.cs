/*
 * Looks up display strings by key in the model's data dictionary, optionally formatting them; a
 * missing or empty entry yields the key itself in the Unity editor and an empty string elsewhere.
 */
using Belsavel.Core.GameContext;
using System;

namespace Belsavel.Core
{
    public class AppStrings : GameContextModel<AppStringsMessage, AppStrings>
    {
        public string StringForKey(string key)
        {
            // Passing null binds to the params array itself, so args is null and the stored value
            // comes back unformatted.
            return StringForKey(key, null);
        }

        public string StringForKey(string key, params object[] args)
        {
            string value = Data.data.GetValueOrDefault (key);
            if (string.IsNullOrEmpty (value)) {
                if(UnityEngine.Application.isEditor)
                {
                    return key;
                }
                return String.Empty;
            }
    
            if (args == null) {
                return value;
            }

            return String.Format (value, args);
        }
    }

}
