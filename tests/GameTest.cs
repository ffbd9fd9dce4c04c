/*
 * What the tests share: each starts the game anew through the player's scenes on a data folder
 * of its own, drives it with the player's commands and reads the log. The paid store lives here
 * alone: a test hands it to Purchaser, and Dispose puts the unpaid one back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> mLog = new List<string>();
    private readonly string mData = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private bool mPaid;

    protected GameTest()
    {
        Application.logMessageReceived += OnLog;
    }

    private void OnLog(string message, string stackTrace, LogType type)
    {
        mLog.Add(message);
    }

    /// <summary>A new run: the prefs file holds the given key=value lines, if any.</summary>
    protected void Start(string prefs = null, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Application.platform = platform;
        Application.persistentDataPath = mData;
        Directory.CreateDirectory(mData);
        if (prefs != null)
        {
            File.WriteAllText(Path.Combine(mData, "prefs.txt"), prefs.Replace(' ', '\n'));
        }
        Scenes.StartGame();
    }

    /// <summary>Runs the player's commands; returns what the last one said.</summary>
    protected static string Run(params string[] commands)
    {
        string answer = string.Empty;
        foreach (string command in commands)
        {
            answer = Commands.Run(command);
        }
        return answer;
    }

    protected static T Find<T>() where T : Component
    {
        foreach (GameObject go in Engine.Objects)
        {
            if (go.GetComponent<T>() != null)
            {
                return go.GetComponent<T>();
            }
        }
        return null;
    }

    /// <summary>A value as the prefs file holds it.</summary>
    protected string Saved(string key)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(mData, "prefs.txt")))
        {
            if (line.StartsWith(key + "="))
            {
                return line.Substring(key.Length + 1);
            }
        }
        return null;
    }

    protected static void StepUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += Engine.FRAME)
        {
            Assert.True(t < seconds, "not within " + seconds + " s");
            Engine.Step();
        }
    }

    protected void UsePaidStore()
    {
        PaidStore store = new PaidStore();
        Purchaser.Instance.OnInitialized(store, store);
        mPaid = true;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        if (mPaid)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(Purchaser.PRODUCT_REMOVE_ADS, ProductType.NonConsumable);
            builder.AddProduct(Purchaser.PRODUCT_SKIP, ProductType.Consumable);
            UnityPurchasing.Initialize(Purchaser.Instance, builder);
        }
        Engine.Reset();
        if (Directory.Exists(mData))
        {
            Directory.Delete(mData, true);
        }
    }

    /// <summary>A store that takes every payment and restores the remove-ads product.</summary>
    private class PaidStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public ProductCollection products { get; } = new ProductCollection(new List<Product>
        {
            new Product(new ProductDefinition(Purchaser.PRODUCT_REMOVE_ADS, ProductType.NonConsumable)),
            new Product(new ProductDefinition(Purchaser.PRODUCT_SKIP, ProductType.Consumable)),
        });

        public void InitiatePurchase(Product product)
        {
            Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            InitiatePurchase(products.WithID(Purchaser.PRODUCT_REMOVE_ADS));
            callback(true);
        }
    }
}
