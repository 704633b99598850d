/*
 * Holds one lazily created dictionary of ad-related settings, filled with fixed defaults and
 * handed out by getDic.
 */
using System.Collections.Generic;

public class RemoteConfig {

    private static RemoteConfig _instance = null;
    private  Dictionary<string,object> _dic;

       private RemoteConfig() {
        if(_dic == null) {
            // Values are boxed ints, so readers must cast them; ads_for_new evaluates to 86400.
            _dic = new Dictionary<string,object> {
                {"interstitial_pause_times", 5 },
                {"interstitial_start_level", 3 },
                {"interstitial_nothanks_times", 1 },
                {"interstitial_win_interval", 0 },
                {"ads_for_new", 24 * 3600 }
            };
        }
    }


    public static RemoteConfig Instance() {
        if (_instance == null) {
            _instance = new RemoteConfig();
        }

        return _instance;
    }

    public Dictionary<string, object> getDic() {
        // Returns the live dictionary, so any change a caller makes is seen by every other caller.
        return _dic;
    }

  
}
