// Stand-in for the SystemWrapper library: forwards to System.Environment.
using System;
using SystemInterface;

namespace SystemWrapper
{
    public class EnvironmentWrap : IEnvironment
    {
        public void Exit(int exitCode) => Environment.Exit(exitCode);
    }
}
