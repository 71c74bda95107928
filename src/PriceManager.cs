/*
 * Builds four fixed lookup tables of step-numbered prices at startup and serves them through a
 * static instance. Awake publishes the instance and replaces each public list with a new one,
 * filled in ascending step order, so the entry for step n sits at index n − 1. The four entry
 * classes are plain step–price pairs with public setters. GetPriceFromTrophy looks up a trophy
 * reward by a step number that arrives as text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PriceManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake together with the tables, so a script that reads it in its own Start sees
    /// filled lists.
    /// </summary>
    public static PriceManager i;

    /// <summary>
    /// Public so other scripts can read the tables. Anything assigned to these fields before Awake
    /// is discarded, because each Initialize method creates a new list.
    /// </summary>
    public List<BucketSizePurchases> bucketSizePurchases;
    public List<DepthPurchases> depthPurchases;
    public List<EarningsPurchases> earningsPurchases;
    public List<FishTrophyReward> fishTrophyRewards;

    private void Awake()
    {
        i = this;
        
        InitializeBucketPurchases();
        InitializeDepthPurchases();
        InitializeEarningsPurchases();
        InitializeFishTrophyRewards();
    }

    /// <summary>
    /// 27 steps whose prices strictly increase, from 240 at step 1 to 40000 at step 27.
    /// </summary>
    private void InitializeBucketPurchases()
    {
        bucketSizePurchases = new List<BucketSizePurchases>();
        bucketSizePurchases.Add(new BucketSizePurchases(1,240));
        bucketSizePurchases.Add(new BucketSizePurchases(2,290));
        bucketSizePurchases.Add(new BucketSizePurchases(3,340));
        bucketSizePurchases.Add(new BucketSizePurchases(4,390));
        bucketSizePurchases.Add(new BucketSizePurchases(5,460));
        bucketSizePurchases.Add(new BucketSizePurchases(6,520));
        bucketSizePurchases.Add(new BucketSizePurchases(7,600));
        bucketSizePurchases.Add(new BucketSizePurchases(8,650));
        bucketSizePurchases.Add(new BucketSizePurchases(9,720));
        bucketSizePurchases.Add(new BucketSizePurchases(10,850));
        bucketSizePurchases.Add(new BucketSizePurchases(11,960));
        bucketSizePurchases.Add(new BucketSizePurchases(12,1100));
        bucketSizePurchases.Add(new BucketSizePurchases(13,1350));
        bucketSizePurchases.Add(new BucketSizePurchases(14,1600));
        bucketSizePurchases.Add(new BucketSizePurchases(15,1850));
        bucketSizePurchases.Add(new BucketSizePurchases(16,2400));
        bucketSizePurchases.Add(new BucketSizePurchases(17,3300));
        bucketSizePurchases.Add(new BucketSizePurchases(18,3900));
        bucketSizePurchases.Add(new BucketSizePurchases(19,4500));
        bucketSizePurchases.Add(new BucketSizePurchases(20,6000));
        bucketSizePurchases.Add(new BucketSizePurchases(21,7500));
        bucketSizePurchases.Add(new BucketSizePurchases(22,8000));
        bucketSizePurchases.Add(new BucketSizePurchases(23,10000));
        bucketSizePurchases.Add(new BucketSizePurchases(24,12000));
        bucketSizePurchases.Add(new BucketSizePurchases(25,15000));
        bucketSizePurchases.Add(new BucketSizePurchases(26,28000));
        bucketSizePurchases.Add(new BucketSizePurchases(27,40000));
    }
    /// <summary>
    /// 40 steps whose prices strictly increase, from 280 to 100000. Steps 13 and 14 differ by only
    /// 20.
    /// </summary>
    private void InitializeDepthPurchases()
    {
        depthPurchases = new List<DepthPurchases>();
        depthPurchases.Add(new DepthPurchases(1,280));
        depthPurchases.Add(new DepthPurchases(2,310));
        depthPurchases.Add(new DepthPurchases(3,350));
        depthPurchases.Add(new DepthPurchases(4,380));
        depthPurchases.Add(new DepthPurchases(5,440));
        depthPurchases.Add(new DepthPurchases(6,490));
        depthPurchases.Add(new DepthPurchases(7,550));
        depthPurchases.Add(new DepthPurchases(8,600));
        depthPurchases.Add(new DepthPurchases(9,690));
        depthPurchases.Add(new DepthPurchases(10,750));
        depthPurchases.Add(new DepthPurchases(11,860));
        depthPurchases.Add(new DepthPurchases(12,950));
        depthPurchases.Add(new DepthPurchases(13,1080));
        depthPurchases.Add(new DepthPurchases(14,1100));
        depthPurchases.Add(new DepthPurchases(15,1350));
        depthPurchases.Add(new DepthPurchases(16,1500));
        depthPurchases.Add(new DepthPurchases(17,1680));
        depthPurchases.Add(new DepthPurchases(18,1850));
        depthPurchases.Add(new DepthPurchases(19,2000));
        depthPurchases.Add(new DepthPurchases(20,2250));
        depthPurchases.Add(new DepthPurchases(21,2800));
        depthPurchases.Add(new DepthPurchases(22,3500));
        depthPurchases.Add(new DepthPurchases(23,4000));
        depthPurchases.Add(new DepthPurchases(24,4500));
        depthPurchases.Add(new DepthPurchases(25,5000));
        depthPurchases.Add(new DepthPurchases(26,5500));
        depthPurchases.Add(new DepthPurchases(27,6500));
        depthPurchases.Add(new DepthPurchases(28,8000));
        depthPurchases.Add(new DepthPurchases(29,9000));
        depthPurchases.Add(new DepthPurchases(30,10000));
        depthPurchases.Add(new DepthPurchases(31,12500));
        depthPurchases.Add(new DepthPurchases(32,17500));
        depthPurchases.Add(new DepthPurchases(33,25000));
        depthPurchases.Add(new DepthPurchases(34,30000));
        depthPurchases.Add(new DepthPurchases(35,45000));
        depthPurchases.Add(new DepthPurchases(36,55000));
        depthPurchases.Add(new DepthPurchases(37,70000));
        depthPurchases.Add(new DepthPurchases(38,80000));
        depthPurchases.Add(new DepthPurchases(39,90000));
        depthPurchases.Add(new DepthPurchases(40,100000));
    }
    /// <summary>
    /// 10 steps with the steepest growth of the four tables, from 380 up to 30000.
    /// </summary>
    private void InitializeEarningsPurchases()
    {
        earningsPurchases = new List<EarningsPurchases>();
        earningsPurchases.Add(new EarningsPurchases(1,380));
        earningsPurchases.Add(new EarningsPurchases(2,600));
        earningsPurchases.Add(new EarningsPurchases(3,950));
        earningsPurchases.Add(new EarningsPurchases(4,1500));
        earningsPurchases.Add(new EarningsPurchases(5,2800));
        earningsPurchases.Add(new EarningsPurchases(6,4500));
        earningsPurchases.Add(new EarningsPurchases(7,6500));
        earningsPurchases.Add(new EarningsPurchases(8,12000));
        earningsPurchases.Add(new EarningsPurchases(9,18000));
        earningsPurchases.Add(new EarningsPurchases(10,30000));
    }

    /// <summary>
    /// 20 steps. From step 2 on, each reward is 50 more than the one before, so step n pays 50 × n;
    /// step 1 repeats the step-2 value of 100.
    /// </summary>
    private void InitializeFishTrophyRewards()
    {
        fishTrophyRewards = new List<FishTrophyReward>();
        fishTrophyRewards.Add(new FishTrophyReward(1,100));
        fishTrophyRewards.Add(new FishTrophyReward(2,100));
        fishTrophyRewards.Add(new FishTrophyReward(3,150));
        fishTrophyRewards.Add(new FishTrophyReward(4,200));
        fishTrophyRewards.Add(new FishTrophyReward(5,250));
        fishTrophyRewards.Add(new FishTrophyReward(6,300));
        fishTrophyRewards.Add(new FishTrophyReward(7,350));
        fishTrophyRewards.Add(new FishTrophyReward(8,400));
        fishTrophyRewards.Add(new FishTrophyReward(9,450));
        fishTrophyRewards.Add(new FishTrophyReward(10,500));
        fishTrophyRewards.Add(new FishTrophyReward(11,550));
        fishTrophyRewards.Add(new FishTrophyReward(12,600));
        fishTrophyRewards.Add(new FishTrophyReward(13,650));
        fishTrophyRewards.Add(new FishTrophyReward(14,700));
        fishTrophyRewards.Add(new FishTrophyReward(15,750));
        fishTrophyRewards.Add(new FishTrophyReward(16,800));
        fishTrophyRewards.Add(new FishTrophyReward(17,850));
        fishTrophyRewards.Add(new FishTrophyReward(18,900));
        fishTrophyRewards.Add(new FishTrophyReward(19,950));
        fishTrophyRewards.Add(new FishTrophyReward(20,1000));
    }

    /// <summary>
    /// Parses sprite as a whole number and returns the reward whose Iteration matches it; for
    /// example, "3" returns 150. A number outside 1–20, such as "21", matches nothing, and
    /// FirstOrDefault then yields 0. Text that int.Parse cannot read, such as null or "3a", throws
    /// instead of returning 0.
    /// </summary>
    public int GetPriceFromTrophy(string sprite)
    {
        // int.Parse runs inside the filter, once for each entry checked up to the first match,
        // rather than once before the search; bad input therefore throws at the first entry.
        return fishTrophyRewards.Where(i => i.Iteration.Equals(int.Parse(sprite))).Select(p => p.Price).FirstOrDefault();
    }
}

/// <summary>
/// Step–price pair for one entry of the bucket table; both values can still be changed after
/// construction through the public setters.
/// </summary>
public class BucketSizePurchases
{
    private int iteration;
    private int price;

    public BucketSizePurchases(int iteration, int price)
    {
        Iteration = iteration;
        Price = price;
    }

    /// <summary>
    /// The properties wrap the private fields with no checks, so any int, negative or repeated, is
    /// accepted.
    /// </summary>
    public int Iteration { get => iteration; set => iteration = value; }
    public int Price { get => price; set => price = value; }
}
/// <summary>
/// Same shape as BucketSizePurchases, used for the depth table.
/// </summary>
public class DepthPurchases
{
    private int iteration;
    private int price;

    public DepthPurchases(int iteration, int price)
    {
        Iteration = iteration;
        Price = price;
    }

    public int Iteration { get => iteration; set => iteration = value; }
    public int Price { get => price; set => price = value; }
}

/// <summary>
/// Same shape as BucketSizePurchases, used for the earnings table.
/// </summary>
public class EarningsPurchases
{
    private int iteration;
    private int price;
    
    public EarningsPurchases(int iteration, int price)
    {
        Iteration = iteration;
        Price = price;
    }
    
    public int Iteration { get => iteration; set => iteration = value; }
    public int Price { get => price; set => price = value; }
}

/// <summary>
/// Same shape as BucketSizePurchases, used for the trophy table; GetPriceFromTrophy matches on
/// Iteration and returns Price.
/// </summary>
public class FishTrophyReward
{
    private int iteration;
    private int price;
    
    public FishTrophyReward(int iteration, int price)
    {
        Iteration = iteration;
        Price = price;
    }
    
    public int Iteration { get => iteration; set => iteration = value; }
    public int Price { get => price; set => price = value; }
}
