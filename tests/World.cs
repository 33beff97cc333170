using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean world, with its own save folder.</summary>
public abstract class World : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "blob-tests-" + Guid.NewGuid().ToString("N"));

	protected World()
	{
		Engine.Reset();
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(folder, true);
	}
}
