/*
 * Static lookups into the job prefab list stored under one resource path: a job by ID, a job
 * together with its BaseJobExtension components, and the length of the list.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Job System/Job Prefab List")]
public class JobPrefabList : ExtentedPrefabList<BaseJob>
{
    public static BaseJob GetJob(int JobID)
    {
        return GetPrefab(JobID, GetResourcePath());
    }

    public static object[] GetJobWithExtensions(int JobID)
    {
        return GetPrefabWithExtensions<BaseJobExtension>(JobID, GetResourcePath());
    }

    static string GetResourcePath()
    {
        return "Jobs/jobPrefabList";
    }

    public static int PrefabListLength
    {
        get { return GetPrefabListLength(GetResourcePath()); }
    }
}
