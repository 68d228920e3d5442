// WinForms and the program's static state (the current configuration, the UI language) are shared: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
