/*
 * Drives GMCMTInterface without the WPF side by putting a CGMCMT_Interface into its private
 * m_pGMCMT_Interface field and calling its private steps through reflection. A request goes from a
 * Post_ call to m_Queue, TakeQueuedCommands moves it to m_ProcQueue, and the test hands it to the
 * matching Do_ handler, which calls the engine. Results are read back from the engine's current
 * selection. Other tests check posting order, refusal while m_pStateHandler is not idle, a
 * distinct CommandType for each EditCommand subclass, and CheckParentElement's nested insertion.
 * xUnit builds a new instance per test, so each test gets a fresh worker, engine and project.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using GMCMTI;
using RENMETEC;
using Xunit;

namespace GMCMT.Tests
{
    // The engine worker GMCMTInterface between App and the engine: App's event procs call its senders, the loop moves the
    // posted requests to its work queue and the dispatcher hands each one to its handler, which calls the engine.
    // The dispatcher and the loop also talk to App (WPF), so the tests take those steps as they do.
    public class WorkerTests
    {
        /// <summary>
        /// Flags for reaching the worker's private instance fields and methods by reflection.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        readonly GMCMTInterface worker = new GMCMTInterface();
        readonly CGMCMT_Interface engine = new CGMCMT_Interface();

        public WorkerTests()
        {
            // The engine is injected before any Do_ handler runs, because the handlers call it;
            // the new project is what the tests then add parts to.
            typeof(GMCMTInterface).GetField("m_pGMCMT_Interface", Private).SetValue(worker, engine);
            engine.NewProject("project", "test.gmp");
        }

        // The loop's step that moves what the UI posted to the worker's work queue.
        Queue<EditCommand> TakePosted()
        {
            // The move step runs first; the queue is then read from the field, so the caller gets
            // the worker's own m_ProcQueue object.
            typeof(GMCMTInterface).GetMethod("TakeQueuedCommands", Private).Invoke(worker, null);
            return (Queue<EditCommand>)typeof(GMCMTInterface).GetField("m_ProcQueue", Private).GetValue(worker);
        }

        string SelectedParts()
        {
            // Pins a buffer sized to SELECT_INFO so the engine can fill it and the bytes can be
            // read back as the structure; returns null when the engine reports no selection.
            int size = Marshal.SizeOf(typeof(SELECT_INFO));
            byte[] buffer = new byte[size];
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                if (!engine.GetAppSelectionParts(ref buffer, size))
                {
                    return null;
                }
                return ((SELECT_INFO)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(SELECT_INFO))).strSelectPartsName;
            }
            finally
            {
                // Freed in finally, so the pin is released on the early return and if the engine
                // call throws.
                handle.Free();
            }
        }

        string AddParts(string name)
        {
            // The name goes in by ref and the possibly changed value is returned, so tests use the
            // engine's name rather than the one they asked for.
            engine.AddParts(ref name, false);
            return name;
        }

        [Fact]
        public void Selecting_a_parts_tree_item_reaches_the_engine()
        {
            AddParts("body");
            string arm = AddParts("arm");

            // Posting only queues the request; nothing reaches the engine until TakePosted moves
            // it and Do_SelectPartsTree runs it.
            worker.Post_SelectPartsTree(arm, (uint)PartsTreeNode_ID.TYPE.PARTS, 0);
            SelectPartsTreeParams request = Assert.IsType<SelectPartsTreeParams>(Assert.Single(TakePosted()));
            worker.Do_SelectPartsTree(request);

            // Two parts exist, so reading back arm rather than body shows that the handler passed
            // on the chosen parts.
            Assert.Equal(arm, SelectedParts());
        }

        [Fact]
        public void Selecting_parts_in_the_time_table_reaches_the_engine()
        {
            string leg = AddParts("leg");

            worker.Post_SelectMotionParts(leg);
            worker.Do_SelectMotionParts(Assert.IsType<SelectMotionPartsParams>(Assert.Single(TakePosted())));

            Assert.Equal(leg, SelectedParts());
        }

        [Fact]
        public void Posted_requests_reach_the_work_queue_in_order_and_the_post_queue_empties()
        {
            worker.Post_SelectMotion("Walk");
            worker.Post_SelectMotionFrame(12);
            worker.Post_DeleteKeyFrame("Walk", "arm", 12, true, false, true, false);

            // ToArray keeps queue order, so indexes 0 to 2 follow the order the requests were
            // posted in.
            EditCommand[] taken = TakePosted().ToArray();

            Assert.Equal("Walk", Assert.IsType<SelectMotionParams>(taken[0]).m_strName);
            Assert.Equal(12, Assert.IsType<SelectMotionFrameParams>(taken[1]).m_nFrame);
            DeleteKeyFrameParams delete = Assert.IsType<DeleteKeyFrameParams>(taken[2]);
            Assert.Equal(new object[] { "Walk", "arm", 12, true, false, true, false },
                new object[] { delete.m_MotionName, delete.m_PartsName, delete.m_Frame, delete.m_bScale, delete.m_bRotation, delete.m_bMove, delete.m_bColor });
            // Once moved, the requests are gone from m_Queue, so a later loop pass cannot take
            // them twice.
            Assert.Empty((Queue<EditCommand>)typeof(GMCMTInterface).GetField("m_Queue", Private).GetValue(worker));
        }

        [Fact]
        public void A_request_is_not_run_while_the_worker_is_in_another_step()
        {
            string arm = AddParts("arm");
            // Handlers look at m_pStateHandler; pointing it at a delegate over ResetRenderCounter,
            // bound to this worker, leaves the worker outside its idle step.
            FieldInfo state = typeof(GMCMTInterface).GetField("m_pStateHandler", Private);
            // Any step other than the idle one, as when a dialog step such as the parent selection runs.
            state.SetValue(worker, Delegate.CreateDelegate(state.FieldType, worker, "ResetRenderCounter"));

            worker.Post_SelectPartsTree(arm, (uint)PartsTreeNode_ID.TYPE.PARTS, 0);
            int result = worker.Do_SelectPartsTree((SelectPartsTreeParams)Assert.Single(TakePosted()));

            // A refused request returns 0, and the engine still has no selected parts.
            Assert.Equal(0, result);
            Assert.Null(SelectedParts());
        }

        [Fact]
        public void Every_request_type_has_its_own_routing_label()
        {
            // Maps each CommandType seen to the first type that used it, so the failure message
            // can name both types of a clash.
            Dictionary<EditCommand.COMMAND_TYPE, Type> seen = new Dictionary<EditCommand.COMMAND_TYPE, Type>();
            int loaded = 0;
            Type[] types;
            try
            {
                types = typeof(EditCommand).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // e.Types holds null for each type that failed to load, and the loop skips those.
                types = e.Types;  // the windows' types do not load here
            }
            foreach (Type type in types)
            {
                if (type == null || type == typeof(EditCommand) || !typeof(EditCommand).IsAssignableFrom(type))
                {
                    continue;
                }
                EditCommand request;
                try
                {
                    // Passing true allows a non-public parameterless constructor; CommandType is
                    // read from a fresh instance of each type.
                    request = (EditCommand)Activator.CreateInstance(type, true);
                }
                catch (Exception e) when (e is TypeLoadException || e is System.IO.FileNotFoundException || e is TargetInvocationException)
                {
                    continue;  // a field of a WPF type: its class does not load here
                }
                loaded++;
                Assert.False(seen.ContainsKey(request.CommandType), type.Name + " and " + (seen.ContainsKey(request.CommandType) ? seen[request.CommandType].Name : "") + " share " + request.CommandType);
                seen.Add(request.CommandType, type);
            }
            // Requiring more than 90 loaded types stops the test from passing when most types fail
            // to load and are skipped.
            Assert.True(loaded > 90, loaded + " request types loaded");
        }

        // The parts tree sent to the parts tree window: each parts goes under its parent, found at any depth.
        [Fact]
        public void A_parts_is_put_under_its_parent_at_any_depth_and_left_out_when_the_parent_is_missing()
        {
            // Called as (root, parent name, element): it searches the root and its descendants for
            // the name, appends the element there and returns whether the name was found.
            MethodInfo putUnder = typeof(GMCMTInterface).GetMethod("CheckParentElement", Private);
            PARTS_TREE_PARAMS_ELEMENT body = new PARTS_TREE_PARAMS_ELEMENT { Name = "body" };
            PARTS_TREE_PARAMS_ELEMENT arm = new PARTS_TREE_PARAMS_ELEMENT { Name = "arm" };
            body.aChildPrarts.Add(arm);
            PARTS_TREE_PARAMS_ELEMENT hand = new PARTS_TREE_PARAMS_ELEMENT { Name = "hand" };
            PARTS_TREE_PARAMS_ELEMENT tail = new PARTS_TREE_PARAMS_ELEMENT { Name = "tail" };

            // arm is a child of body rather than body itself, so the search has to go below the
            // root.
            Assert.True((bool)putUnder.Invoke(worker, new object[] { body, "arm", hand }));
            // No element is named wing, so the call returns false and tail is added nowhere.
            Assert.False((bool)putUnder.Invoke(worker, new object[] { body, "wing", tail }));

            // hand is arm's only child and body still has only arm, which shows tail was not
            // attached anywhere.
            Assert.Same(hand, Assert.Single(arm.aChildPrarts));
            Assert.Single(body.aChildPrarts);
        }
    }
}
