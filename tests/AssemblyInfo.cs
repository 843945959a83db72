using Xunit;

// The forms and the program's shared settings (language, temp folder) are not made for
// concurrent use.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
