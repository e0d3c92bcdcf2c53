// One short test a job of ../shared/jobs.md, each played from scene 0 as a player would.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
}
