/*
 * Checks DiagnosticEngine and Naming. A full run yields ordered, error-free sections and raises
 * Progress with each collector's Name. A throwing or null-returning collector still yields a
 * section titled by its Name while later collectors run. Naming builds the subject line and file
 * stem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mDiag.Core.Collectors;
using mDiag.Core.Models;
using Xunit;

namespace mDiag.Core.Tests {
    public class EngineTests {
        /// <summary>
        /// A collector whose Collect runs the supplied delegate, so a test can make it throw,
        /// return null or return a section.
        /// </summary>
        class Fake : ICollector {
            public string Name { get; set; }
            public Func<ReportSection> Body { get; set; }
            public ReportSection Collect() => Body();
        }

        [Fact]
        public void FullRunOnTheHostGivesOneSectionPerCollectorInOrder() {
            Host.Use();
            var collectors = new ICollector[] {
                new CpuCollector(), new MemoryCollector(), new GpuCollector(), new MotherboardBiosCollector(),
                new DriversCollector(), new NetworkCollector(), new PeripheralsCollector(), new ServicesCollector(),
                new BatteryThermalCollector(), new EventLogErrorsCollector(), new InstalledSoftwareCollector(), new ReliabilityCollector()
            };
            var engine = new DiagnosticEngine(collectors);
            var progress = new List<string>();
            // The list's Add serves as the handler, recording names in the order the engine
            // reports them.
            engine.Progress += progress.Add;
            var when = new DateTime(2026, 12, 10, 9, 30, 5);
            var r = engine.Run("Jan Novák", "PC-01", "HOST", when);
            Assert.Equal(new object[] { "Jan Novák", "PC-01", "HOST", when }, new object[] { r.Customer, r.Computer, r.Hostname, r.GeneratedAt });
            Assert.Equal(collectors.Select(c => c.Name), progress);
            Assert.Equal(new[] { "Procesor", "Paměť (RAM)", "Grafická karta (GPU)", "Základní deska a BIOS", "Ovladače zařízení", "Síť",
                "Periferie", "Systémové služby", "Baterie a teplotní čidla", "Chyby v event logu (posledních 7 dní)",
                "Instalovaný software", "Spolehlivost a pády systému" }, r.Sections.Select(s => s.Title));
            Assert.All(r.Sections, s => Assert.Null(s.Error));
        }

        [Fact]
        public void FailingOrEmptyCollectorGivesSectionNamedAfterItAndTheRunGoesOn() {
            var r = new DiagnosticEngine(new ICollector[] {
                new Fake { Name = "A", Body = () => throw new InvalidOperationException("WMI nedostupné") },
                new Fake { Name = "B", Body = () => null },
                new Fake { Name = "C", Body = () => new ReportSection("Céčko") }
            }).Run("c", "p", "h", DateTime.Now);
            // C keeps the title of the section it returned; only the failing and null collectors
            // fall back to their Name.
            Assert.Equal(new[] { "A", "B", "Céčko" }, r.Sections.Select(s => s.Title));
            // The exception's message becomes the Error; a null section gives no Error.
            Assert.Equal(new[] { "WMI nedostupné", null, null }, r.Sections.Select(s => s.Error));
        }

        [Theory]
        [InlineData("PC 01/kancelář", "mDiag_PC_01_kancelář_2026-12-10_093005")]
        [InlineData("", "mDiag_unknown_2026-12-10_093005")]
        [InlineData(null, "mDiag_unknown_2026-12-10_093005")]
        public void NamingGivesSubjectAndSafeFileStem(string computer, string stem) {
            var when = new DateTime(2026, 12, 10, 9, 30, 5);
            // A null computer concatenates as empty text in the expected subject; the subject
            // drops the seconds that the stem keeps as 093005.
            Assert.Equal("Diagnostika — Jan Novák / " + computer + " / 2026-12-10 09:30", Naming.Subject("Jan Novák", computer, when));
            // The stem turns spaces and slashes into underscores, keeps the diacritics, and writes
            // unknown for an empty or null computer.
            Assert.Equal(stem, Naming.FileStem(computer, when));
        }
    }
}
