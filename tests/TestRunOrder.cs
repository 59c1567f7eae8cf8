using Xunit;

// The program, the add-ins and their hosts keep static state (the application kind, the current
// project, the options) and WinForms under mono wants one GUI thread at a time: the tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
