/*
 * Thin wrapper over System.Diagnostics.TraceSource. The constructor turns a Levels value into a
 * SourceLevels filter, and each logging call turns its level into a TraceEventType and traces with
 * event id 0. Because each SourceLevels value also includes every more severe level, the default
 * Info lets Critical, Error, Warning and Info through and drops Debug. The named methods such as
 * Critical and Error only forward to the two Log overloads.
 */
using System;
using System.Diagnostics;

namespace Common
{
    public class Logger
    {
        private TraceSource _logger;

        /// <summary>
        /// Ordered from most to least severe; each value maps to one TraceEventType and one
        /// SourceLevels value.
        /// </summary>
        public enum Levels
        {
            Critical,
            Error,
            Warning,
            Info,
            Debug
        }

        public Logger(string name, Levels initialLevel = Levels.Info)
        {
            _logger = new TraceSource(name, GetSourceLevels(initialLevel));
        }

        /// <summary>
        /// A Levels value outside the five named ones, such as a cast integer, throws
        /// ArgumentOutOfRangeException here and in GetSourceLevels.
        /// </summary>
        private TraceEventType GetTraceEventType(Levels level)
        {
            switch (level)
            {
                case Levels.Critical: return TraceEventType.Critical;
                case Levels.Error: return TraceEventType.Error;
                case Levels.Warning: return TraceEventType.Warning;
                case Levels.Info: return TraceEventType.Information;
                // Debug maps to Verbose, the least severe trace type.
                case Levels.Debug: return TraceEventType.Verbose;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        private SourceLevels GetSourceLevels(Levels level)
        {
            switch (level)
            {
                case Levels.Critical: return SourceLevels.Critical;
                case Levels.Error: return SourceLevels.Error;
                case Levels.Warning: return SourceLevels.Warning;
                case Levels.Info: return SourceLevels.Information;
                case Levels.Debug: return SourceLevels.Verbose;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        public void Log(Levels level, string message)
        {
            _logger.TraceEvent(GetTraceEventType(level), 0, message);
        }

        /// <summary>
        /// TraceEvent applies args to format with composite formatting, as string.Format does, so
        /// placeholders like {0} are filled in.
        /// </summary>
        public void Log(Levels level, string format, params object[] args)
        {
            _logger.TraceEvent(GetTraceEventType(level), 0, format, args);
        }

        public void Critical(string message)
        {
            Log(Levels.Critical, message);
        }

        public void Critical(string format, params object[] args)
        {
            Log(Levels.Critical, format, args);
        }

        public void Error(string message)
        {
            Log(Levels.Error, message);
        }

        public void Error(string format, params object[] args)
        {
            Log(Levels.Error, format, args);
        }

        public void Warning(string message)
        {
            Log(Levels.Warning, message);
        }

        public void Warning(string format, params object[] args)
        {
            Log(Levels.Warning, format, args);
        }



        public void Info(string message)
        {
            Log(Levels.Info, message);
        }

        public void Info(string format, params object[] args)
        {
            Log(Levels.Info, format, args);
        }

        public void Debug(string message)
        {
            Log(Levels.Debug, message);
        }

        public void Debug(string format, params object[] args)
        {
            Log(Levels.Debug, format, args);
        }
    }
}
