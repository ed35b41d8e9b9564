using Xunit;

// WinForms under mono crashes in libpango when forms are made on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
