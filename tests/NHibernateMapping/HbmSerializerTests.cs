/*
 * Checks that NHibernate.Mapping.Attributes turns attributed classes into an hbm mapping that
 * builds a SQLite schema and round-trips data. The model has an abstract Sensor with joined
 * subclasses, and HttpSensor has a set of XPath composite elements. It also has a Condition whose
 * joined subclass ConditionList holds an ordered many-to-many list, and a SensorData whose union
 * subclass points back to a Sensor. The test serializes the mapping of the whole assembly, exports
 * the schema, saves a linked graph in one session and reads it back in a fresh one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NHibernate.Mapping.Attributes;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace Cysaren.Tests.NHibernateMapping
{
    // Small mapped classes with the attributes as the core uses them (Sensor, ConditionList, SensorData);
    // subclasses are named so that they sort before their base classes.
    [Class(Polymorphism = PolymorphismType.Implicit)]
    public abstract class Sensor
    {
        /// <summary>
        /// The positions 0, 1, 2 set the element order of id, generator and param in the written
        /// XML. The unsaved value −1 matches the initializer, so a new object counts as transient.
        /// </summary>
        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        [Param(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id { get; set; } = -1;

        /// <summary>
        /// An unsaved version is 0. The test expects 1 after the single saving transaction.
        /// </summary>
        [Version(UnsavedValue = "0")]
        public virtual int Version { get; set; }

        /// <summary>
        /// Saving a sensor cascades to its conditions through the MM_Sensor_Condition link table.
        /// That is why the test saves the ConditionList only through the sensor.
        /// </summary>
        [Bag(0, Table = "MM_Sensor_Condition", Cascade = "save-update, replicate", Lazy = CollectionLazy.Extra)]
        [Key(1, Column = "Sensor_Id")]
        [ManyToMany(2, Column = "Condition_Id", ClassType = typeof(Condition))]
        public virtual IList<Condition> Conditions { get; set; } = new List<Condition>();
    }

    /// <summary>
    /// NetworkSensor's table joins to Sensor's through Sensor_Id.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
    [Key(1, Column = "Sensor_Id")]
    public abstract class NetworkSensor : Sensor
    {
        [Property(Length = 255)]
        public virtual string Host { get; set; }
    }

    /// <summary>
    /// HttpSensor's table joins to NetworkSensor's through NetworkSensor_Id.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(NetworkSensor))]
    [Key(1, Column = "NetworkSensor_Id")]
    public class HttpSensor : NetworkSensor
    {
        /// <summary>
        /// The access strategy maps the XPaths property to this field. NHibernate writes m_XPaths
        /// directly, since the property has no setter.
        /// </summary>
        private ICollection<XPath> m_XPaths = new HashSet<XPath>();

        /// <summary>
        /// The Property positions put Name (3) before Expression (4) in the output, although the
        /// attributes are listed the other way round.
        /// </summary>
        [Set(Table = "HttpSensor_XPaths", Access = "nosetter.pascalcase-m-underscore", Lazy = CollectionLazy.Extra)]
        [Key(1)]
        [CompositeElement(2, ClassType = typeof(XPath))]
        [Property(4, Name = "Expression")]
        [Property(3, Name = "Name")]
        public virtual ICollection<XPath> XPaths { get { return m_XPaths; } }
    }

    /// <summary>
    /// XPath has no [Class] of its own; its values are stored only as composite-element rows of
    /// HttpSensor_XPaths.
    /// </summary>
    public class XPath
    {
        public virtual string Name { get; set; }
        public virtual string Expression { get; set; }
    }

    [Class]
    public class Condition
    {
        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        public virtual long Id { get; set; } = -1;

        [Property(Length = 255)]
        public virtual string Name { get; set; }
    }

    [JoinedSubclass(ExtendsType = typeof(Condition))]
    [Key(Column = "Condition_Id")]
    public class ConditionList : Condition
    {
        /// <summary>
        /// The Order_Index column keeps the list order, which the test checks as "first", "second".
        /// Non-lazy loading fills the list with its owner, and the cascade saves the two conditions
        /// with the list.
        /// </summary>
        [Key(Column = "Id_ConditionList")]
        [Index(Column = "Order_Index")]
        [List(Name = "Conditions", Table = "MM_ConditionList_Condition", Lazy = CollectionLazy.False, Cascade = "save-update, replicate")]
        [ManyToMany(Column = "Id_Condition", ClassType = typeof(Condition))]
        public virtual IList<Condition> Conditions { get; set; } = new List<Condition>();
    }

    /// <summary>
    /// Explicit polymorphism means SensorData rows are returned only by queries that name this
    /// class or a subclass.
    /// </summary>
    [Class(Polymorphism = PolymorphismType.Explicit)]
    public class SensorData
    {
        /// <summary>
        /// Id (0) still comes before Generator (1) in the output. Hilo assigns ids outside the
        /// tables, which a union-subclass hierarchy needs because each subclass has its own table.
        /// </summary>
        [Generator(1, Class = "hilo")]
        [Id(0, Name = "Id", Type = "Int64", Column = "Id", UnsavedValue = "-1", Length = 10)]
        public virtual long Id { get; set; } = -1;

        /// <summary>
        /// No cascade here, so the sensor has to be saved before the data that refers to it.
        /// </summary>
        [ManyToOne(Name = "Sensor", ClassType = typeof(Sensor), Cascade = "none", Lazy = Laziness.Proxy)]
        public virtual Sensor Sensor { get; set; }
    }

    /// <summary>
    /// HttpSensorData gets its own table holding the inherited columns as well as Bytes.
    /// </summary>
    [UnionSubclass(ExtendsType = typeof(SensorData))]
    public class HttpSensorData : SensorData
    {
        [Property(Type = "Int64", Length = 10)]
        public virtual long Bytes { get; set; }
    }

    public class HbmSerializerTests
    {
        [Fact]
        public void MappedClassesAreSavedAndLoadedBackFromSQLite()
        {
            // A fresh directory per run keeps the mapping file and database apart from other runs.
            string dir = Path.Combine(Path.GetTempPath(), "hbm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string mapping = Path.Combine(dir, "mapping.hbm.xml");
                using (var s = new FileStream(mapping, FileMode.Create))
                    HbmSerializer.Default.Serialize(s, typeof(Sensor).Assembly);

                var cfg = new NHibernate.Cfg.Configuration();
                cfg.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(NHibernate.Dialect.SQLiteDialect).AssemblyQualifiedName);
                cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(NHibernate.Driver.SQLite20Driver).AssemblyQualifiedName);
                cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionString, "Data Source=" + Path.Combine(dir, "test.db"));
                cfg.AddFile(mapping);
                // Create(false, true) does not print the script but runs it against the database.
                new SchemaExport(cfg).Create(false, true);

                long sensorId, dataId;
                using (var factory = cfg.BuildSessionFactory())
                {
                    using (var session = factory.OpenSession())
                    using (var tx = session.BeginTransaction())
                    {
                        var list = new ConditionList { Name = "all" };
                        list.Conditions.Add(new Condition { Name = "first" });
                        list.Conditions.Add(new Condition { Name = "second" });
                        var sensor = new HttpSensor { Host = "127.0.0.1" };
                        sensor.XPaths.Add(new XPath { Name = "title", Expression = "/html/head/title" });
                        sensor.Conditions.Add(list);
                        var data = new HttpSensorData { Sensor = sensor, Bytes = 42 };
                        // The sensor goes first because the data's reference does not cascade.
                        session.Save(sensor);
                        session.Save(data);
                        tx.Commit();
                        sensorId = sensor.Id;
                        dataId = data.Id;
                    }
                    // A new session ensures every value below is read from the database, not from
                    // the first session's cache.
                    using (var session = factory.OpenSession())
                    {
                        // A Get by the base type Sensor must return the concrete HttpSensor
                        // through the joined tables.
                        var sensor = Assert.IsType<HttpSensor>(session.Get<Sensor>(sensorId));
                        Assert.Equal("127.0.0.1", sensor.Host);
                        var xpath = Assert.Single(sensor.XPaths);
                        Assert.Equal("title", xpath.Name);
                        Assert.Equal("/html/head/title", xpath.Expression);
                        Assert.Equal(1, sensor.Version);
                        var list = Assert.IsType<ConditionList>(sensor.Conditions[0]);
                        Assert.Equal(new[] { "first", "second" }, new[] { list.Conditions[0].Name, list.Conditions[1].Name });
                        // Naming the base class explicitly still returns the union-subclass
                        // instance.
                        var data = Assert.IsType<HttpSensorData>(session.Get<SensorData>(dataId));
                        Assert.Equal(42, data.Bytes);
                        Assert.Equal(sensorId, data.Sensor.Id);
                    }
                }
            }
            finally
            {
                // The temp directory is deleted recursively even when an assert fails.
                Directory.Delete(dir, true);
            }
        }
    }
}
