using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used to set the players stats.
/// </summary>
public class Statistics : MonoBehaviour
{
    // UI.Text component of the blocks per tap: n  label
    public Text blocks_Per_Tap;

    // UI.Text component of the dirt per block: n  label
    public Text dirt_Per_Block;

    // UI.Text component of the taps per block: n  label
    public Text taps_Per_Block;

    // UI.Text component of the special blocks: n  label
    public Text special_Block_Percentage;

    // UI.Text component of the blocks mined: n  label
    public Text blocks_Mined;

    // UI.Text component of the gnomes killed: n  label
    public Text gnomes_Killed;

    // UI.Text component of the fence shock time: n  label
    public Text fence_Shock_Time;

    // UI.Text component of the mines completed: n  label
    public Text mines_Completed;

    // UI.Text component of the oauto dig count: n  label
    public Text auto_Dig_Count;

    // UI.Text component of the auto dig time label
    public Text auto_Dig_Time;

    // UI.Text component of the total taps: n  label
    public Text total_Taps;

    // UI.Text component of the day cycles: n  label
    public Text day_Cycles;

    // UI.Text component of the base dirt: n label
    public Text base_Dirt;

    // UI.Text component of the tap percent label
    public Text tap_Percent;

    // UI.Text component of the digger percent label
    public Text digger_Percent;

    // UI.Text component of the quarry percent label
    public Text quarry_Percent;

    // UI.Text component of the overall percent label
    public Text overall_Percent;

    // UI.Text component of the refinery percent label
    public Text refinery_Percent;

    // UI.Text component of the prestige count
    public Text Prestige_Count;

    // UI.Text component of the Gnome Blocks count
    public Text Gnome_Blocks_Count;

    // UI.Text component of the Bonus Dirt count
    public Text Bonus_Dirt;

    // Constant strings from the UI.Text components which will be set as the content from
    // these labels cannot be changed after a set
    private string blocks_Per_Tap_Text;

    private string dirt_Per_Block_Text;

    private string taps_Per_Block_Text;

    private string special_Block_Percentage_Text;

    private string blocks_Mined_Text;

    private string gnomes_Killed_Text;

    private string fence_Shock_Time_Text;

    private string mines_Completed_Text;

    private string auto_Dig_Count_Text;

    private string auto_Dig_Time_Text;

    private string total_Taps_Text;

    private string day_Cycles_Text;

    private string gnome_Blocks_Text;

    private string base_Dirt_Text;

    private string tap_Percent_Text;

    private string digger_Percent_Text;

    private string quarry_Percent_Text;

    private string overall_Percent_Text;

    private string refinery_Percent_Text;

    private string Prestige_Count_Text;

    // In the event a stat is not applicable, wont call the set stat method
    private string notApplicable = ": N/A";

    /// <summary>
    /// Gets all the labels on enable
    /// </summary>
    void OnEnable()
    {
        // Caches each label's text as set in the scene, which is then used as the fixed prefix for
        // the values appended later. Only the first enable reads them: by a later one the labels
        // carry their values.
        if (blocks_Per_Tap_Text != null)
        {
            return;
        }
        blocks_Per_Tap_Text = blocks_Per_Tap.text;
        dirt_Per_Block_Text = dirt_Per_Block.text;
        special_Block_Percentage_Text = special_Block_Percentage.text;
        blocks_Mined_Text = blocks_Mined.text;
        mines_Completed_Text = mines_Completed.text;
        auto_Dig_Count_Text = auto_Dig_Count.text;
        auto_Dig_Time_Text = auto_Dig_Time.text;
        total_Taps_Text = total_Taps.text;
        day_Cycles_Text = day_Cycles.text;
        base_Dirt_Text = base_Dirt.text;
        tap_Percent_Text = tap_Percent.text;
        digger_Percent_Text = digger_Percent.text;
        quarry_Percent_Text = quarry_Percent.text;
        overall_Percent_Text = overall_Percent.text;
        refinery_Percent_Text = refinery_Percent.text;
        // The gnome blocks prefix is used without an added ": ", so the scene text must carry its
        // own separator.
        gnome_Blocks_Text = Gnome_Blocks_Count.text;
    }

    /// <summary>
    /// Sets the gnome blocks stat.
    /// </summary>
    /// <param name="amount">Amount.</param>
    public void setGnomeBlocks(double amount)
    {
        // Unlike the other setters, no ": " is inserted here.
        Gnome_Blocks_Count.text = gnome_Blocks_Text + getDirtDoubleAsString(amount);
    }

    /// <summary>
    /// Sets the bonus dirt.
    /// </summary>
    /// <param name="bonus">Bonus.</param>
    public void setBonusDirt(float bonus)
    {
        // The bonus is a fraction, so 0.25 displays as "25%".
        Bonus_Dirt.text = "Bonus dirt: " + (bonus * 100).ToString("n0") + "%";
    }

    /// <summary>
    /// Sets the prestige count.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
    public void setPrestigeCountText(float toSet)
    {
        // The prefix is read from the label at the first call, before a value is appended.
        if (Prestige_Count_Text == null)
        {
            Prestige_Count_Text = Prestige_Count.text;
        }
        Prestige_Count.text = Prestige_Count_Text + ": " + toSet.ToString();
    }

    /// <summary>
    /// Sets the tep percentage gains from prestigeing.
    /// </summary>
    /// <param name="toSet">To Set.</param>
    public void setTapPercentageGains(int toSet)
    {
        // These percentage setters take whole numbers; 15 displays as ": 15%".
        tap_Percent.text = tap_Percent_Text + ": " + toSet.ToString() + "%";
    }

    /// <summary>
    /// Sets the digger percentage gains from prestigeing.
    /// </summary>
    /// <param name="toSet">To Set.</param>
    public void setDiggerPercentageGains(int toSet)
    {
        digger_Percent.text = digger_Percent_Text + ": " + toSet.ToString() + "%";
    }

    /// <summary>
    /// Sets the quarry percentage gains from prestigeing.
    /// </summary>
    /// <param name="toSet">To Set.</param>
    public void setQuarryPercentageGains(int toSet)
    {
        quarry_Percent.text = quarry_Percent_Text + ": " + toSet.ToString() + "%";
    }

    /// <summary>
    /// Sets the overall percentage gains from prestigeing.
    /// </summary>
    /// <param name="toSet">To Set.</param>
    public void setOverallPercentageGains(int toSet)
    {
        overall_Percent.text = overall_Percent_Text + ": " + toSet.ToString() + "%";
    }

    /// <summary>
    /// Sets the refinery percentage gains from prestigeing.
    /// </summary>
    /// <param name="toSet">To Set.</param>
    public void setRefineryPercentageGains(int toSet)
    {
        refinery_Percent.text = refinery_Percent_Text + ": " + toSet.ToString() + "%";
    }

    /// <summary>
    /// Sets the base dirt stat.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
    public void setBaseDirtStat(double toSet)
    {
        base_Dirt.text = base_Dirt_Text + ": " + getDirtDoubleAsString(toSet);
    }

    /// <summary>
    /// Sets the blocks per tap: n  stat.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
    public void setBlocksPerTap(float toSet)
    {
        // A whole positive value shows with no decimals, a fraction (0.33, 0.5) and a negative
        // value with two decimals. Zero is shown as ": N/A".
        if (toSet > 0)
        {
            blocks_Per_Tap.text = blocks_Per_Tap_Text + ": " + toSet.ToString(toSet % 1 == 0 ? "n0" : "n2");
        }
        else if (toSet < 0)
        {
            blocks_Per_Tap.text = blocks_Per_Tap_Text + ": " + toSet.ToString("n2");
        }
        else
        {
            blocks_Per_Tap.text = blocks_Per_Tap_Text + notApplicable;
        }
    }

    /// <summary>
    /// Sets the dirt per block: n  stat.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
    public void setDirtPerBlock(double toSet)
    {
        dirt_Per_Block.text = dirt_Per_Block_Text + ": " + getDirtDoubleAsString(toSet);
    }

    /// <summary>
    /// Sets the special block percentage.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
    public void setSpecialBlockPercent(float toSet)
    {
        // "n0" rounds to a whole percent, so 12.6 displays as "13%".
        special_Block_Percentage.text = special_Block_Percentage_Text + ": " + toSet.ToString("n0") + "%";
    }

    /// <summary>
    /// Sets the overall blocks mined: n stat.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
    public void setOverallBlocks(double toSet)
    {
        blocks_Mined.text = blocks_Mined_Text + ": " + getDirtDoubleAsString(toSet);
    }

    /// <summary>
    /// Sets the full mines stat.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
	public void setFullMines(double toSet)
    {
        mines_Completed.text = mines_Completed_Text + ": " + getDirtDoubleAsString(toSet);
    }

    /// <summary>
    /// Sets the auto dig count.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
    /// <param name="show">If set to <c>true</c> show.</param>
    public void setAutoDigCount(float toSet, bool show)
    {
        // When show is false, the value is ignored and ": N/A" is shown.
        if (show)
        {
            auto_Dig_Count.text = auto_Dig_Count_Text + ": " + toSet.ToString("n0");
        }
        else
        {
            auto_Dig_Count.text = auto_Dig_Count_Text + notApplicable;
        }
    }

    /// <summary>
    /// Sets the auto dig time.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
    /// <param name="show">If set to <c>true</c> show.</param>
    public void setAutoDigTime(float toSet, bool show)
    {
        // Same rule as the auto dig count: when show is false, ": N/A" is shown instead of the
        // value.
        if (show)
        {
            auto_Dig_Time.text = auto_Dig_Time_Text + ": " + toSet.ToString("n0");
        }
        else
        {
            auto_Dig_Time.text = auto_Dig_Time_Text + notApplicable;
        }
    }

    /// <summary>
    /// Sets the overall taps: n stat.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
	public void setOverallTaps(double toSet)
    {
        total_Taps.text = total_Taps_Text + ": " + getDirtDoubleAsString(toSet);
    }

    /// <summary>
    /// Sets the day cycles: n stat.
    /// </summary>
    /// <param name="toSet">To toSet.</param>
	public void setDayCycles(double toSet)
    {
        day_Cycles.text = day_Cycles_Text + ": " + getDirtDoubleAsString(toSet);
    }

    /// <summary>
    /// Gets the dirt double amount and sets it to a string, to fit the menu GUI
    /// </summary>
    /// <returns>The dirt double as string based on dirtOverAll amount.</returns>
    /// <param name="dirtOverall">Dirt overall.</param>
    private string getDirtDoubleAsString(double dirtOverall)
    {
        // The checks run from largest to smallest threshold, so the first match wins and each
        // value gets the largest suffix it reaches. For example, 2.5e12 becomes "2.50t".
        string format = string.Empty;

        // Any value of 1e100 or more, however large, is scaled by 1e100 and given the "g" suffix.
        if (dirtOverall >= 1e+100)
        {
            format = (dirtOverall / 1e+100).ToString("n2") + "g";
        }
        else if (dirtOverall >= 1e+99)
        {
            format = (dirtOverall / 1e+99).ToString("n2") + "ddv";
        }
        else if (dirtOverall >= 1e+93)
        {
            format = (dirtOverall / 1e+93).ToString("n2") + "dv";
        }
        else if (dirtOverall >= 1e+87)
        {
            format = (dirtOverall / 1e+87).ToString("n2") + "ov";
        }
        else if (dirtOverall >= 1e+81)
        {
            format = (dirtOverall / 1e+81).ToString("n2") + "sv";
        }
        else if (dirtOverall >= 1e+75)
        {
            format = (dirtOverall / 1e+75).ToString("n2") + "qv";
        }
        else if (dirtOverall >= 1e+69)
        {
            format = (dirtOverall / 1e+69).ToString("n2") + "mv";
        }
        else if (dirtOverall >= 1e+63)
        {
            format = (dirtOverall / 1e+63).ToString("n2") + "v";
        }
        else if (dirtOverall >= 1e+60)
        {
            // From here down the format is "F2", which has two decimals and no group separators.
            // The "n2" tiers above do include separators.
            format = (dirtOverall / 1e+60).ToString("F2") + "nd";
        }
        else if (dirtOverall >= 1e+57)
        {
            format = (dirtOverall / 1e+57).ToString("F2") + "od";
        }
        else if (dirtOverall >= 1e+54)
        {
            format = (dirtOverall / 1e+54).ToString("F2") + "snd";
        }
        else if (dirtOverall >= 1e+51)
        {
            format = (dirtOverall / 1e+51).ToString("F2") + "sd";
        }
        else if (dirtOverall >= 1e+48)
        {
            format = (dirtOverall / 1e+48).ToString("F2") + "qnd";
        }
        else if (dirtOverall >= 1e+45)
        {
            format = (dirtOverall / 1e+45).ToString("F2") + "qd";
        }
        else if (dirtOverall >= 1e+42)
        {
            format = (dirtOverall / 1e+42).ToString("F2") + "td";
        }
        else if (dirtOverall >= 1e+39)
        {
            format = (dirtOverall / 1e+39).ToString("F2") + "dd";
        }
        else if (dirtOverall >= 1e+36)
        {
            format = (dirtOverall / 1e+36).ToString("F2") + "ud";
        }
        else if (dirtOverall >= 1e+33)
        {
            format = (dirtOverall / 1e+33).ToString("F2") + "d";
        }
        else if (dirtOverall >= 1e+30)
        {
            format = (dirtOverall / 1e+30).ToString("F2") + "n";
        }
        else if (dirtOverall >= 1e+27)
        {
            format = (dirtOverall / 1e+27).ToString("F2") + "oct";
        }
        else if (dirtOverall >= 1e+24)
        {
            format = (dirtOverall / 1e+24).ToString("F2") + "spt";
        }
        else if (dirtOverall >= 1e+21)
        {
            format = (dirtOverall / 1e+21).ToString("F2") + "s";
        }
        else if (dirtOverall >= 1e+18)
        {
            format = (dirtOverall / 1e+18).ToString("F2") + "qnt";
        }
        else if (dirtOverall >= 1e+15)
        {
            format = (dirtOverall / 1e+15).ToString("F2") + "q";
        }
        else if (dirtOverall >= 1e+12)
        {
            format = (dirtOverall / 1e+12).ToString("F2") + "t";
        }
        else if (dirtOverall >= 1e+09)
        {
            // The smallest suffix starts at 1e9. Anything below that is written out in full, such
            // as "999,999,999".
            format = (dirtOverall / 1e+09).ToString("F2") + "b";
        }
        else if (dirtOverall % 1 == 0) // no decimal places
        {
            format = dirtOverall.ToString("n0");
        }
        else // decimal places
        {
            // A fraction shows two decimals; 12.345 becomes "12.35". Negative values also fall
            // through to this branch or the one above.
            format = dirtOverall.ToString("n2");
        }

        return format;
    }
}
