using System.IO;

/// <summary>
/// The device battery: the current drawn (mA), the full capacity (mAh) and the voltage (V).
/// On Android these come from the BatteryManager; here they are read from the first battery
/// under /sys/class/power_supply (0 when the machine has none).
/// </summary>
public static class AndroidBattery
{
    const string PowerSupply = "/sys/class/power_supply";

    public static float Electricity
    {
        get { return Read("current_now") / 1000f; }
    }

    public static float TotalCapacity
    {
        get
        {
            float full = Read("charge_full");
            return (full > 0 ? full : Read("charge_full_design")) / 1000f;
        }
    }

    public static float Voltage
    {
        get { return Read("voltage_now") / 1000000f; }
    }

    /// <summary>A value of the battery in micro-units (µA, µAh, µV); 0 if absent.</summary>
    static float Read(string name)
    {
        if (!Directory.Exists(PowerSupply))
            return 0;
        foreach (string dir in Directory.GetDirectories(PowerSupply))
        {
            string type = System.IO.Path.Combine(dir, "type");
            if (!File.Exists(type) || File.ReadAllText(type).Trim() != "Battery")
                continue;
            string file = System.IO.Path.Combine(dir, name);
            if (File.Exists(file) && long.TryParse(File.ReadAllText(file).Trim(), out long value))
                return System.Math.Abs(value);
        }
        return 0;
    }
}
