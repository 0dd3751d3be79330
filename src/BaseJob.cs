/*
 * Holds one job's settings and progress, and combines the BaseJobExtension components on the same
 * GameObject into a star rating, an icon, descriptions and a save string. InitializeJob must run
 * first: it stores the owning account and caches the extension list that the other methods walk.
 * Each extension turns its own goal into stars. CalculateStarProgression merges them by
 * ExtensionRewardRelation into CurrentStars and keeps the highest rating ever reached in
 * BestStars. SaveJobToString writes one JobData element that extensions add their attributes to,
 * and LoadJobFromString reads it back and recomputes the stars.
 */
using UnityEngine;
using System.IO;
using System.Xml;

[AddComponentMenu("Scripts/Job System/Base Job")]
[DisallowMultipleComponent]
public class BaseJob : MonoBehaviour
{
    public string                           JobName;
    /// <summary>
    /// Localization id whose text GetJobDescriptions returns when no extension supplies a
    /// description.
    /// </summary>
    public int                              LocalizedJobName;
    public int                              CancellationFee;
    public string                           LevelToLoad;
    /// <summary>
    /// In this class it only shapes the LOWEST relation's start value and reset; ADDITIVE sums are
    /// not capped by it. CurrencyRewardJobExtension also uses it for the largest payout it shows.
    /// </summary>
    public int                              MaximumObtainableStars;
    /// <summary>
    /// When false, the goal extensions reset their counters each time a level with a
    /// PlayerController loads; when true, their progress carries over from level to level.
    /// </summary>
    public bool                             CumulativeProgression;
    /// <summary>
    /// Chooses how CalculateStarProgression merges the extensions' ratings: lowest, highest,
    /// rounded average or sum.
    /// </summary>
    public JobExtensionRewardRelation       ExtensionRewardRelation;
    public Sprite                           BaseIcon;

    /// <summary>
    /// Filled from GetComponents on the first InitializeJob and reused afterwards, so extensions
    /// added later are not picked up.
    /// </summary>
    private BaseJobExtension[]                  _Extensions;
    private JobOwnerAccount                     _JobOwner;
    /// <summary>
    /// CurrentStars is always recomputed; only BestStars is written to the save string.
    /// </summary>
    private JobCompletionData                   _CurrentCompletion              = new JobCompletionData();

    /// <summary>
    /// The owner is stored before the extensions initialize because they read JobOwner.Fame to roll
    /// their targets. Calling this again re-runs every extension's initialization, which for the
    /// goal extensions rolls new random targets.
    /// </summary>
    public void                                 InitializeJob                   (JobOwnerAccount JobOwner)
    {
        _JobOwner                                           = JobOwner;

        if (_Extensions == null)
        {
            _Extensions                                     = GetComponents<BaseJobExtension>();
        }

        foreach (var extension in _Extensions)
        {
            extension.InitializeJobExtension                (this);
        }
    }

    /// <summary>
    /// Recomputes CurrentStars from scratch and folds it into BestStars. LoadJobFromString calls
    /// it, and so does CurrencyRewardJobExtension before it reads BestStars.
    /// </summary>
    public void                                 CalculateStarProgression        ()
    {
        _CurrentCompletion.CurrentStars                     = 0;

        if (ExtensionRewardRelation == JobExtensionRewardRelation.LOWEST)
        {
            // LOWEST starts one above the maximum so that any extension lowers it; with no rated
            // extensions it is set back to 0 below.
            _CurrentCompletion.CurrentStars                 = MaximumObtainableStars + 1;
        }

        int averageDivider                                  = 0;
        foreach (var extension in _Extensions)
        {
            // Currency reward extensions are left out of the rating and, for AVERAGE, out of the
            // divider too.
            if (extension is CurrencyRewardJobExtension)
            {
                continue;
            }

            switch(ExtensionRewardRelation)
            {
                case JobExtensionRewardRelation.LOWEST:
                    if (extension.GetStarReward() < _CurrentCompletion.CurrentStars)
                    {
                        _CurrentCompletion.CurrentStars     = extension.GetStarReward();
                    }
                    break;
                case JobExtensionRewardRelation.HIGHEST:
                    // HIGHEST starts from 0, so it is the largest rating, or 0 when no extension
                    // is rated.
                    if (extension.GetStarReward() > _CurrentCompletion.CurrentStars)
                    {
                        _CurrentCompletion.CurrentStars     = extension.GetStarReward();
                    }
                    break;
                case JobExtensionRewardRelation.AVERAGE:
                    // AVERAGE sums here and divides after the loop: ratings 3 and 2 give 5 / 2 =
                    // 2.5, which Mathf.RoundToInt rounds to the even value 2.
                    _CurrentCompletion.CurrentStars         += extension.GetStarReward();
                    averageDivider++;
                    break;
                case JobExtensionRewardRelation.ADDITIVE:
                    // ADDITIVE keeps the plain sum: ratings 2 and 3 give 5 even when
                    // MaximumObtainableStars is 3.
                    _CurrentCompletion.CurrentStars         += extension.GetStarReward();
                    break;
            }
        }
        
        if (_CurrentCompletion.CurrentStars > MaximumObtainableStars && ExtensionRewardRelation == JobExtensionRewardRelation.LOWEST)
        {
            _CurrentCompletion.CurrentStars                 = 0;
        }

        // averageDivider only grows for AVERAGE, so the other relations skip this division;
        // AVERAGE with no rated extensions stays at 0.
        if (averageDivider > 0)
        {
            _CurrentCompletion.CurrentStars                 = Mathf.RoundToInt((float)_CurrentCompletion.CurrentStars / averageDivider);
        }

        // BestStars only rises here; LoadJobFromString sets it directly from the save before this
        // runs.
        _CurrentCompletion.BestStars                        = Mathf.Max(_CurrentCompletion.BestStars, _CurrentCompletion.CurrentStars);
    }

    public Sprite                               GetIcon                         ()
    {
        if (BaseIcon != null)
        {
            return BaseIcon;
        }

        // Without a BaseIcon, the first extension with an icon supplies it, in component order.
        // This walks the cached list, so InitializeJob must have run.
        foreach (var extension in _Extensions)
        {
            Sprite icon                                     = extension.GetExtensionIcon();
            if (icon != null)
            {
                return icon;
            }
        }

        return null;
    }

    public string[]                             GetJobDescriptions              ()
    {
        string descriptions = string.Empty;

        if (_Extensions != null)
        {
            foreach (var extension in _Extensions)
            {
                string description                              = extension.GetJobDescription();
                if (description != string.Empty)
                {
                    descriptions                               += "|" + description;
                }
            }
        }

        if (descriptions != string.Empty)
        {
            // Each description was added with a leading '|'. Removing the first '|' and splitting
            // gives the list: "A" and "B" become "|A|B", then "A|B", then ["A", "B"]. Empty
            // descriptions were skipped.
            return descriptions.Remove(0, 1).Split('|');
        }
        else
        {
            // Falls back to the job's own localized name when no extension gives text.
            return new string[] { Localization.GetLocalization(LocalizedJobName) };
        }
    }

    public string                               SaveJobToString                 ()
    {
        //Initialize XML converter.
        XmlWriter writer                                    = null;

        //Create a new XML writer and assign a StringWriter to it.
        StringWriter stringWriter                           = new StringWriter();
        // Attributes written by extensions land on the JobData element because it is still open
        // when they write. The StringWriter is read only after Close has flushed the writer.
        writer                                              = XmlWriter.Create(stringWriter);  
        
        //Start the file entry, this will be the only part for this job.
        writer.WriteStartElement("JobData");
        writer.WriteAttributeString("BestStars", _CurrentCompletion.BestStars.ToString());

        //Get save data from extensions.
        foreach (var extension in _Extensions)
        {
            // Only extensions implementing ISaveableJob add to the save.
            if (extension is ISaveableJob)
            {
                (extension as ISaveableJob).GetSaveData(ref writer);
            }
        }

        //Close off the initial file tag.
        writer.WriteEndElement();
        //Close the XML Writer.
        writer.Close();

        return stringWriter.ToString();
    }

    public void                                 LoadJobFromString               (string JobString)
    {
        XmlReader reader                                    = null;
        reader                                              = XmlReader.Create(new StringReader(JobString));
        // Every JobData element is read, so when there are several the last one's BestStars wins.
        // A missing or non-numeric attribute makes TryParse set BestStars to 0.
        while (reader.ReadToFollowing("JobData"))
        {
            int.TryParse(reader.GetAttribute("BestStars"),  out _CurrentCompletion.BestStars);
        }
        reader.Close();

        foreach (var extension in _Extensions)
        {
            if (extension is ISaveableJob)
            {
                // Each saveable extension gets a fresh reader over the same string, because the
                // first reader has already been read to the end.
                reader                                       = XmlReader.Create(new StringReader(JobString));
                (extension as ISaveableJob).LoadData(reader);
                reader.Close();
            }
        }

        // CurrentStars is not saved, so it is rebuilt from the loaded extension counters. This
        // also raises BestStars if the loaded progress rates higher.
        CalculateStarProgression();
    }

    public JobOwnerAccount                      JobOwner                        { get { return _JobOwner; } }
    public JobCompletionData                    CurrentCompletion               { get { return _CurrentCompletion; } }
}

/// <summary>
/// Serializable so Unity can show and store it. CurrentStars is the latest rating and BestStars the
/// highest reached.
/// </summary>
[System.Serializable]
public class JobCompletionData
{
    public int                                  CurrentStars                    = 0;
    public int                                  BestStars                       = 0;
}
