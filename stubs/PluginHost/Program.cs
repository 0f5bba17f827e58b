// Stand-in for the CRM 2011 server's plug-in pipeline (the host program that loads 005_ValidateLicensing).
// It stores lantebex_licensing rows in FakeXrmEasy's in-memory organization service, runs ValidateLicesing
// as the post-operation step of Create or Update (Depth 1, Target) and prints the rows that remain.
// Usage: PluginHost <Create|Update> <target name> <stored name>...
//   Create: the target is a new row stored just before the step runs (post-operation).
//   A target of another entity (Run's primaryEntityName) is likewise a new row of that entity.
//   Update: the target is the first stored row of that name, with its name sent again.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FakeXrmEasy.Abstractions;
using FakeXrmEasy.Abstractions.Enums;
using FakeXrmEasy.Middleware;
using FakeXrmEasy.Middleware.Crud;
using FakeXrmEasy.Middleware.Messages;
using FakeXrmEasy.Plugins;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using ValidateLicensing;

namespace PluginHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: PluginHost <Create|Update> <target name> <stored name>...");
                return 2;
            }
            foreach (Entity row in Run(args[0], args[1], args.Skip(2)))
                Console.WriteLine(row.Id + " " + row["lantebex_name"] + " modifiedon " + row["modifiedon"]);
            return 0;
        }

        /// <summary>Runs the plug-in step for the target row and returns the lantebex_licensing rows left.</summary>
        public static List<Entity> Run(string message, string targetName, IEnumerable<string> storedNames,
            int depth = 1, string primaryEntityName = "lantebex_licensing")
        {
            IXrmFakedContext context = MiddlewareBuilder.New()
                .AddCrud()
                .AddFakeMessageExecutors(Assembly.GetAssembly(typeof(FakeXrmEasy.FakeMessageExecutors.WhoAmIRequestExecutor)))
                .UseCrud()
                .UseMessages()
                .SetLicense(FakeXrmEasyLicense.RPL_1_5)
                .Build();
            List<Entity> rows = storedNames.Select(Row).ToList();
            Entity target = message == "Create" || primaryEntityName != "lantebex_licensing" ? Row(targetName, primaryEntityName) : null;
            if (target != null)
                rows.Add(target);
            context.Initialize(rows);
            if (target == null)
            {
                Entity stored = rows.First(r => (string)r["lantebex_name"] == targetName);
                target = new Entity(stored.LogicalName, stored.Id) { ["lantebex_name"] = targetName };
            }

            XrmFakedPluginExecutionContext step = context.GetDefaultPluginContext();
            step.MessageName = message;
            step.PrimaryEntityName = primaryEntityName;
            step.Stage = 40;
            step.Depth = depth;
            step.InputParameters = new ParameterCollection { { "Target", target } };
            context.ExecutePluginWith<ValidateLicesing>(step);

            return context.GetOrganizationService()
                .RetrieveMultiple(new QueryExpression("lantebex_licensing") { ColumnSet = new ColumnSet(true) })
                .Entities.ToList();
        }

        /// <summary>When the stored rows were last modified; a row the step updates gets a later time.</summary>
        public static readonly DateTime Stored = new DateTime(2011, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        static Entity Row(string name) => Row(name, "lantebex_licensing");

        static Entity Row(string name, string entityName)
        {
            return new Entity(entityName, Guid.NewGuid()) { ["lantebex_name"] = name, ["modifiedon"] = Stored };
        }
    }
}
